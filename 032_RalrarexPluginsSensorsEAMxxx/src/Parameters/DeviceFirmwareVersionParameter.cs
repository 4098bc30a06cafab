/*
 * Exposes the device firmware version as a long parameter under its own interface, built from
 * variable "2195_Fw version" at sub-index 0. Unlike the temperature and battery parameters, its
 * builder sets no unit, update interval, factor or number format.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.EAMxxx.Parameters
{
    public class DeviceFirmwareVersionParameter : LongParameterDecoratorBase, IDeviceFirmwareVersionParameter
    {
        public DeviceFirmwareVersionParameter(LongParameter parameter)
            : base(parameter)
        {

        }
        public static IDeviceParameterBuilder GetBuilder()
        {
            return new LongParameterBuilder<DeviceFirmwareVersionParameter>()
            .WithVariableId("2195_Fw version")
            .WithSubIndex(0)
            .WithTitle("Firmware version");
        }
    }
}
