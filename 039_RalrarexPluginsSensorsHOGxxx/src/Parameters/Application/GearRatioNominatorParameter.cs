/*
 * Declares the gear ratio nominator as a long-valued parameter. The decorator only wraps a
 * LongParameter and marks it as IGearRatioNominatorParameter. GetBuilder sets its variable id,
 * title and allowed range.
 */
using Ralrarex.Common.Sdl;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.HOGxxx.Parameters.Application
{
    public class GearRatioNominatorParameter : LongParameterDecoratorBase, IGearRatioNominatorParameter
    {
        public GearRatioNominatorParameter(LongParameter parameter) : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // The configured range is 0 to 1000. Unlike the denominator, zero lies within the
            // limits.
            return new LongParameterBuilder<GearRatioNominatorParameter>()
                .WithVariableId("SDL_DID_GEAR_RATIO_NOMINATOR")
                .WithTitle("Gear Ratio Nominator")
                .WithMaxLimit(1000d)
                .WithMinLimit(0);
        }
    }
}
