/*
 * Defines the device's output current at full-scale pressure as a long parameter shown in
 * milliamperes, with its limits supplied by VersionParameter.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PFMH.Parameters
{
    #region public classes

    #region [Values]

    #region [Long]

    /// <summary>
    /// <see cref="LongParameter"/> with limitations
    /// </summary>
    public class CurrentAtHundredPercentParameter : LongParameterDecoratorBase
    {
        #region [Public Methods]

        /// <summary>
        /// Adds nothing beyond the decorator base; all configuration is in GetBuilder.
        /// </summary>
        public CurrentAtHundredPercentParameter(LongParameter parameter) : base(parameter) { }

        /// <summary>
        /// The factor is written 1/1000d so the division is done in double, since plain 1/1000 is
        /// integer division and would give 0. The stored integer and the displayed milliamperes
        /// therefore differ by a factor of a thousand, shown without decimals.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder()
        {
            return new LongParameterBuilder<CurrentAtHundredPercentParameter>()
                .WithVariableId("Current at 100% pressure")
                .WithTitle("Output at 100% pressure")
                .WithNumberFormat(NumberFormat.Integer)
                .WithFactor(1/1000d)
                .WithUnit(Unit.Milliampere)
                .WithLimiterProvidingParameter<VersionParameter>();
        }

        #endregion [Public Methods]
    }

    #endregion [Long]

    #endregion [Values]

    #endregion public classes
}
