/*
 * Wraps the long device variable "Poll Address" as the polling address, titled "Poll address". It
 * implements IPollingAddressParameter and bounds its value with numeric limits.
 */
using Ralrarex.Common.Flex.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PFMH.Parameters
{
    public class PollingAddressParameter : LongParameterDecoratorBase, IPollingAddressParameter
    {
        public PollingAddressParameter(LongParameter parameter) : base(parameter)
        {
        }

        public static new IDeviceParameterBuilder GetBuilder()
        {
            // The builder sets the limits to 0 and 15 and declares no named states or number
            // format. Every address is therefore a plain integer between those bounds, and 16 lies
            // outside them.
            return new LongParameterBuilder<PollingAddressParameter>()
                .WithVariableId("Poll Address")
                .WithTitle("Poll address")
                .WithMinLimit(0)
                .WithMaxLimit(15);
        }
    }
}
