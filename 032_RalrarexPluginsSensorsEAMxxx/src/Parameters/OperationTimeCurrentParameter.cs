/*
 * Describes the device's operating-time counter as a long parameter in hours. It is wrapped
 * through the decorator base and created from the metadata that GetBuilder returns.
 */
using Autofac;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.EAMxxx.Parameters
{
    public class OperationTimeCurrentParameter : LongParameterDecoratorBase, IOperationTimeCurrentParameter
    {
        public OperationTimeCurrentParameter(LongParameter parameter) : base(parameter) { }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // Unlike the voltage parameters, no factor is set and the number format is Integer, so
            // the value is shown without decimals. It is polled every 1000 ms.
            return new LongParameterBuilder<OperationTimeCurrentParameter>()
                .WithVariableId("2A00_01_Current")
                .WithSubIndex(0)
                .WithTitle("Current")
                .WithUnit(Unit.Hour)
                .WithUpdateIntervalMs(1000)
                .WithNumberFormat(NumberFormat.Integer);
        }
    }
}
