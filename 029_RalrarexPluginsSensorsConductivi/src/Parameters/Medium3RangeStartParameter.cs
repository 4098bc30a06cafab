/*
 * Models the third medium's range start as a float parameter, passing a FloatParameter through to
 * its base class; GetBuilder supplies its address and title.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using JetBrains.Annotations;

namespace Ralrarex.Plugins.Sensors.Conductivity.Parameters
{
    [UsedImplicitly]
    public class Medium3RangeStartParameter : FloatParameterDecoratorBase,
        IMedium3RangeStartParameter
    {
        public Medium3RangeStartParameter(FloatParameter parameter)
            : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            return new FloatParameterBuilder<Medium3RangeStartParameter>()
                .WithVariableId("V_Media_Setting_Rng3")
                .WithSubIndex(Constants.RangeStartSubIndex)
                .WithTitle(Constants.RangeStartTitle);
        }
    }
}
