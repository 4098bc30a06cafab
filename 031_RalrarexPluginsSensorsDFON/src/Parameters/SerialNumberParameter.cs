/*
 * Exposes the serial number as a long parameter that also implements ISerialNumberParameter, so
 * code written against that interface can use it. The builder binds the "SerialNumber" variable
 * and reuses the same string as its title.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.Flex.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Interfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;


namespace Ralrarex.Plugins.Sensors.DFON.Parameters
{
    public class SerialNumberParameter : LongParameterDecoratorBase, ISerialNumberParameter
    {
        public SerialNumberParameter(LongParameter parameter) : base(parameter) { }

        /// <summary>
        /// Unlike the relay parameters, no states or sub-index are set, so the value is a bare
        /// long.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder() =>
                new LongParameterBuilder<SerialNumberParameter>()
                    .WithVariableId("SerialNumber")
                    .WithTitle("SerialNumber");
    }
}
