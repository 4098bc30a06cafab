/*
 * Describes a long-valued device parameter for the lower warning threshold, wrapping an underlying
 * LongParameter through the decorator base, and exposes a static GetBuilder that returns a builder
 * configured with its variable id, title and sub-index.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.AxMvp.Parameters
{
    public class LowerWarningThresholdX3Parameter(LongParameter parameter) : LongParameterDecoratorBase(parameter), ILowerWarningThresholdX3Parameter
    {
        #region Methods

        /// <summary>
        /// Provide the <see cref="LowerWarningThresholdX3Parameter"/> builder
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder()
        {
            return GetParameterBuilder();
            
            static IDeviceParameterBuilder GetParameterBuilder()
            {
                // The builder is generic over this class, so the parameter it produces has this
                // type; sub-index 0x4 is paired here with the lower-threshold variable id.
                return new LongParameterBuilder<LowerWarningThresholdX3Parameter>()
                    .WithVariableId("V_LowerWarningTreshold")
                    .WithTitle("Min. temperature")
                    .WithSubIndex(0x4);
            }
        }
        #endregion
    }
}
