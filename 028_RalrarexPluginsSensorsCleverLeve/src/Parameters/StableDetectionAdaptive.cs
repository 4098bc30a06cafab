/*
 * Wraps a long parameter for adaptive stable detection and declares its Disable/Enable states; it
 * defines no builder.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Plugins.Sensors.CleverLevel.Parameters
{
    public class StableDetectionAdaptive : LongParameterDecoratorBase
    {
        public enum StableDetectionAdaptiveStates { Disable, Enable }

        public StableDetectionAdaptive(LongParameter parameter) : base(parameter)
        {
        }
    }
}
