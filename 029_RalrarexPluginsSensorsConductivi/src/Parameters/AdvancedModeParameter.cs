/*
 * Wraps a long-valued device parameter and supplies the builder that describes it: variable id,
 * sub-index 4, a display title, and two named states for the raw values 0 and 1.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.Conductivity.Parameters
{
    public class AdvancedModeParameter : LongParameterDecoratorBase, IAdvancedModeParameter
    {
        public AdvancedModeParameter(LongParameter parameter) : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            var builder = new LongParameterBuilder<AdvancedModeParameter>();

            // The chain returns the configured builder. WithState pairs raw 0 with Disable and raw
            // 1 with Enable, matching the enum values below.
            return builder
                .WithVariableId(
                    "V_Input_Advanced")
                .WithSubIndex(4)
                .WithTitle("Advanced mode")
                .WithState(0, States.Disable)
                .WithState(1, States.Enable);
        }

        /// <summary>
        /// Each member's number equals the raw long given to WithState, so a value read from the
        /// device casts straight to a member.
        /// </summary>
        public enum States
        {
            Disable = 0,
            Enable = 1
        }
    }
}
