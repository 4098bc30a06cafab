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
    public class UpperWarningThresholdX3Parameter(LongParameter parameter) : LongParameterDecoratorBase(parameter), IUpperWarningThresholdX3Parameter
    {
        #region Methods

        /// <summary>
        /// Provide the <see cref="UpperWarningThresholdX3Parameter"/> builder
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder()
        {
            return GetParameterBuilder();
            
            static IDeviceParameterBuilder GetParameterBuilder()
            {
                // Variable id and title match the other upper-threshold classes; sub-index 0x4 is
                // what distinguishes this parameter's configuration from theirs.
                return new LongParameterBuilder<UpperWarningThresholdX3Parameter>()
                    .WithVariableId("V_UpperWarningTreshold")
                    .WithTitle("Max. temperature")
                    .WithSubIndex(0x4);
            }
        }
        #endregion
    }
}
