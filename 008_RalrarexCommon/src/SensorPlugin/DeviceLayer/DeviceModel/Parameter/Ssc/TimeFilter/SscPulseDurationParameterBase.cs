/*
 * Abstract base that only passes its LongParameter to LongParameterDecoratorBase and marks the
 * class as ISscPulseDurationParameter. Ssc4PulseDurationParameter derives from it.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Base.PulseDuration;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Ssc.TimeFilter
{
    public abstract class SscPulseDurationParameterBase : LongParameterDecoratorBase, ISscPulseDurationParameter
    {
        protected SscPulseDurationParameterBase(LongParameter parameter) : base(parameter)
        {
        }
    }
}
