/*
 * Declares the hysteresis width modes, with Absolute as the sole member. Unlike the sibling bases,
 * it wraps a StateParameter through StateParameterDecoratorBase rather than a LongParameter.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Base.Hysteresis;
namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Ssc
{
    public abstract class SscHysteresisWidthModeParameterBase : StateParameterDecoratorBase, ISscHysteresisWidthModeParameter
    {
        public enum States
        {
            Absolute = 0
        }

        protected SscHysteresisWidthModeParameterBase(StateParameter parameter) : base(parameter)
        {
        }
    }
}
