/*
 * Wraps a long device parameter that reports which configuration profile is active. GetBuilder
 * binds it to subindex 1 of V_ConfigurationProfiles and maps each raw value to a member of States.
 */
using System.ComponentModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Wrappers;

namespace Ralrarex.Plugins.Sensors.OTxxx.Parameter
{
    public class ActiveProfileStateParameter : LongParameterDecoratorBase, IActiveProfileStateParameter
    {
        public ActiveProfileStateParameter(LongParameter parameter)
            : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // Each WithState pairs an enum member's numeric value with that member, so raw 0 is
            // Custom, 1 Standard, 2 Fast and 3 LongRange.
            return new LongParameterBuilder<ActiveProfileStateParameter>()
                .WithVariableId("V_ConfigurationProfiles")
                .WithSubIndex(1)
                .WithTitle("Active profile")
                .WithState((long)States.Custom, States.Custom)
                .WithState((long)States.Standard, States.Standard)
                .WithState((long)States.Fast, States.Fast)
                .WithState((long)States.LongRange, States.LongRange);
        }
        /// <summary>
        /// The members have no explicit values, so reordering them changes the raw numbers the
        /// builder maps; the Description texts are the display labels.
        /// </summary>
        public enum States
        {
            [Description("Custom")]
            Custom,
            [Description("Standard")]
            Standard,
            [Description("Fast")]
            Fast,
            [Description("Long range")]
            LongRange,
        }
    }
}
