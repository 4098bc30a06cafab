/*
 * Abstract common base for the long-valued set-point parameters. It only hands the wrapped
 * LongParameter to LongParameterDecoratorBase and adds ISscSetPointParameter.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Base.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Ssc.SetPoints
{
    public abstract class SscSetPointParameterBase : LongParameterDecoratorBase, ISscSetPointParameter
    {
        /// <summary>
        /// The constructor is protected, so only derived set-point classes can call it.
        /// </summary>
        protected SscSetPointParameterBase(LongParameter parameter) : base(parameter)
        {
        }
    }
}
