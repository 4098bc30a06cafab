/*
 * Models the third medium's range end as a float parameter, passing a FloatParameter through to
 * its base class; GetBuilder returns the configured builder.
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
    public class Medium3RangeEndParameter : FloatParameterDecoratorBase,
        IMedium3RangeEndParameter
    {
        public Medium3RangeEndParameter(FloatParameter parameter)
            : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // Reads sub-index 3 of V_Media_Setting_Rng3; the label and range start use 1 and 2 of
            // that variable, so the three must stay distinct.
            return new FloatParameterBuilder<Medium3RangeEndParameter>()
                .WithVariableId("V_Media_Setting_Rng3")
                .WithSubIndex(3)
                .WithTitle("Range end");
        }
    }
}
