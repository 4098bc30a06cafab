/*
 * Wraps a FloatParameter for a measurement reading. GetBuilder configures it through the fluent
 * With* chain rather than an object initializer; each With* call returns the builder, so the
 * finished chain can be returned directly.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Misc
{
    public class PhysicalInputSignalParameter : FloatParameterDecoratorBase, IPhysicalInputSignalParameter
    {
        public PhysicalInputSignalParameter(FloatParameter parameter) : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // Targets sub-index 1 of "V_MeasurementValues", shown in millivolts per volt with five
            // decimals and refreshed at a 1000 ms interval.
            return new FloatParameterBuilder<PhysicalInputSignalParameter>()
                .WithVariableId("V_MeasurementValues")
                .WithSubIndex(1)
                .WithTitle("Physical input signal")
                .WithUnit(Unit.MilliVoltPerVolt)
                .WithUpdateIntervalMs(1000)
                .WithNumberFormat(NumberFormat.FiveDecimal);
        }
    }
}
