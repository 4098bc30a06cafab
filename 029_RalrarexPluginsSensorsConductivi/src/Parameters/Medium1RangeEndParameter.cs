/*
 * Models where the first medium's range ends as a float parameter: a FloatParameter passed in goes
 * to the base class, and GetBuilder returns the builder that places it within
 * V_Media_Setting_Rng1.
 */
using System;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using JetBrains.Annotations;

namespace Ralrarex.Plugins.Sensors.Conductivity.Parameters
{
    [UsedImplicitly]
    public class Medium1RangeEndParameter : FloatParameterDecoratorBase,
        IMedium1RangeEndParameter
    {
        public Medium1RangeEndParameter(FloatParameter parameter)
            : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // Sub-index 3 selects the range end inside that variable; giving it a sibling's index
            // would make both parameters address the same field.
            return new FloatParameterBuilder<Medium1RangeEndParameter>()
                .WithVariableId("V_Media_Setting_Rng1")
                .WithSubIndex(3)
                .WithTitle("Range end");
        }
    }
}
