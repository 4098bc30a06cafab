/*
 * Abstract base that only passes its LongParameter to LongParameterDecoratorBase and marks the
 * class as ISscReleaseDelayParameter. Ssc4ReleaseDelayParameter derives from it.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Base.ReleaseDelay;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Ssc.TimeFilter
{
    public abstract class SscReleaseDelayParameterBase : LongParameterDecoratorBase, ISscReleaseDelayParameter
    {
        protected SscReleaseDelayParameterBase(LongParameter parameter) : base(parameter)
        {
        }
    }
}
