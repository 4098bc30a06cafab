/*
 * Declares the gear ratio denominator as a long-valued parameter. The decorator only wraps a
 * LongParameter and marks it as IGearRatioDenominatorParameter. GetBuilder sets its variable id,
 * title and allowed range.
 */
using Ralrarex.Common.Sdl;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.HOGxxx.Parameters.Application
{
    public class GearRatioDenominatorParameter : LongParameterDecoratorBase, IGearRatioDenominatorParameter
    {
        public GearRatioDenominatorParameter(LongParameter parameter) : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // The minimum is 1 rather than the nominator's 0, so the configured range excludes
            // zero. Values run from 1 up to 1000.
            return new LongParameterBuilder<GearRatioDenominatorParameter>()
                .WithVariableId("SDL_DID_GEAR_RATIO_DENOMINATOR")
                .WithTitle("Gear Ratio Denominator")
                .WithMaxLimit(1000d)
                .WithMinLimit(1);
        }
    }
}
