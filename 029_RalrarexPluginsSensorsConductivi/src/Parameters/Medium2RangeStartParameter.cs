/*
 * Models the second medium's range start as a float parameter, taking the FloatParameter given to
 * its constructor and describing its address through GetBuilder.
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
    public class Medium2RangeStartParameter : FloatParameterDecoratorBase,
        IMedium2RangeStartParameter
    {
        public Medium2RangeStartParameter(FloatParameter parameter)
            : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // Sub-index 2 of V_Media_Setting_Rng2 lies between the label at 1 and the range end at
            // 3, and the title matches the other media's start parameters.
            return new FloatParameterBuilder<Medium2RangeStartParameter>()
                .WithVariableId("V_Media_Setting_Rng2")
                .WithSubIndex(2)
                .WithTitle("Range start");
        }
    }
}
