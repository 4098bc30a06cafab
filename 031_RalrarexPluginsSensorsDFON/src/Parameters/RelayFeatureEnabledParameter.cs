/*
 * Declares a two-state long parameter that shows whether the relay feature is licensed. It also
 * declares an empty marker interface so callers can ask for the parameter by type.
 */
using System.ComponentModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;


namespace Ralrarex.Plugins.Sensors.DFON.Parameters
{
    public interface IRelayFeatureEnabledParameter : ILongParameter
    {
    }

    public class RelayFeatureEnabledParameter : LongParameterDecoratorBase, IRelayFeatureEnabledParameter
    {
        /// <summary>
        /// These enum numbers are also used as the raw values, because the builder casts each
        /// member to long.
        /// </summary>
        public enum States
        {
            [Description("Not licensed")]
            NotLicensed = 0,
            [Description("Licensed")]
            Licensed = 1
        }

        public RelayFeatureEnabledParameter(LongParameter parameter) : base(parameter) { }

        /// <summary>
        /// The builder reads sub-index 0 of "FeaturesEnabled". Raw 0 maps to NotLicensed and raw 1
        /// to Licensed, and this builder gives no state to any other value.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder() =>
            new LongParameterBuilder<RelayFeatureEnabledParameter>()
                .WithTitle("Relays")
                .WithSubIndex(0)
                .WithVariableId("FeaturesEnabled")
                .WithState((long)States.NotLicensed, States.NotLicensed)
                .WithState((long)States.Licensed, States.Licensed);
    }
}
