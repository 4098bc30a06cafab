/*
 * Describes a long-valued device parameter for the upper warning threshold, wrapping an underlying
 * LongParameter through the decorator base, and exposes a static GetBuilder that returns a builder
 * configured with its variable id, title and sub-index.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.AxMvp.Parameters
{
    public class UpperWarningThresholdX0Parameter(LongParameter parameter) : LongParameterDecoratorBase(parameter), IUpperWarningThresholdX0Parameter
    {
        #region Methods

        /// <summary>
        /// Provide the <see cref="UpperWarningThresholdX0Parameter"/> builder
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder()
        {
            return GetParameterBuilder();
            
            static IDeviceParameterBuilder GetParameterBuilder()
            {
                // The X0 to X3 upper-threshold classes pass the same variable id and title, so
                // sub-index 0x1 is the only setting that tells this one apart.
                return new LongParameterBuilder<UpperWarningThresholdX0Parameter>()
                    .WithVariableId("V_UpperWarningTreshold")
                    .WithTitle("Max. temperature")
                    .WithSubIndex(0x1);
            }
        }
        #endregion
    }
}
