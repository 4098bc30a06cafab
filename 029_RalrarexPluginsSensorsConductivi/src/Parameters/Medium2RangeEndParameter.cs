/*
 * Models the second medium's range end as a float parameter: it passes a FloatParameter to its
 * base class and exposes a static GetBuilder for setting it up.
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
    public class Medium2RangeEndParameter : FloatParameterDecoratorBase,
        IMedium2RangeEndParameter
    {
        public Medium2RangeEndParameter(FloatParameter parameter)
            : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // Same variable id as the other medium-2 parameters; sub-index 3 is what makes this
            // one the end value.
            return new FloatParameterBuilder<Medium2RangeEndParameter>()
                .WithVariableId("V_Media_Setting_Rng2")
                .WithSubIndex(3)
                .WithTitle("Range end");
        }
    }
}
