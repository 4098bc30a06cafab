/*
 * Abstract base for long-valued remote teach parameters that passes the wrapped parameter on and
 * declares a Disable/Enable enum.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Plugins.Sensors.CleverLevel.Parameters
{
    public abstract class RemoteTeachParameterBase : LongParameterDecoratorBase
    {
        public enum RemoteTeachStates { Disable, Enable }

        protected RemoteTeachParameterBase(LongParameter parameter) : base(parameter)
        {
        }
    }
}
