/*
 * Abstract base that only passes its LongParameter to LongParameterDecoratorBase and marks the
 * class as ISscResponseDelayParameter. Ssc4ResponseDelayParameter derives from it.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Base.ResponseDelay;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Ssc.TimeFilter
{
    public abstract class SscResponseDelayParameterBase : LongParameterDecoratorBase, ISscResponseDelayParameter
    {
        protected SscResponseDelayParameterBase(LongParameter parameter) : base(parameter)
        {
        }
    }
}
