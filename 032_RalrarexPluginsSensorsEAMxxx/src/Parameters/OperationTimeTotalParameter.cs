/*
 * Defines the total operating time reading as a decorator over a long parameter, with a static
 * builder that describes how it is read and shown.
 */
namespace Ralrarex.Plugins.Sensors.EAMxxx.Parameters
{
    using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
    using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
    using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations;
    using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
    using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
    using Ralrarex.Common.Utils;

    public class OperationTimeTotalParameter : LongParameterDecoratorBase, IOperationTimeTotalParameter
    {
        /// <summary>
        /// The wrapped LongParameter supplies value and behaviour, and this class adds the
        /// IOperationTimeTotalParameter type.
        /// </summary>
        public OperationTimeTotalParameter(LongParameter parameter)
            : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // Values are shown in hours with two decimals and refreshed every 1000 ms, which is
            // once per second.
            return new LongParameterBuilder<OperationTimeTotalParameter>()
                .WithVariableId("2A00_02_Total")
                .WithSubIndex(0)
                .WithTitle("Total")
                .WithUnit(Unit.Hour)
                .WithUpdateIntervalMs(1000)
                .WithNumberFormat(NumberFormat.TwoDecimal);
        }
    }
}
