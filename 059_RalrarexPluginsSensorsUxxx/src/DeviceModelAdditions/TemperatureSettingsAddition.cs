/*
 * Adds temperature settings to the device model: mode, environmental temperature and temperature
 * unit, with the unit naming the environmental temperature as its dependent.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Temperature;

namespace Ralrarex.Plugins.Sensors.Uxxx.DeviceModelAdditions
{
    public class TemperatureSettingsAddition : DeviceModelAdditionBase
    {
        public override void AttachParameters()
        {
            DeviceModel.AttachParameter<TemperatureModeParameter>();

            // The limits run from float.MinValue to float.MaxValue, the whole float range, so no
            // narrower bound is set here.
            DeviceModel.AttachParameter<EnvironmentalTemperatureParameter>()
                .WithMinLimit(float.MinValue)
                .WithMaxLimit(float.MaxValue);

            DeviceModel.AttachParameter<TemperatureUnitParameter>()
                .WithDependentParameter<EnvironmentalTemperatureParameter>();
        }
    }
}
