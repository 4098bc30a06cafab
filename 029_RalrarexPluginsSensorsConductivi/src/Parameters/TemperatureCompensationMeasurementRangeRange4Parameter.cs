/*
 * Wraps a long-valued device parameter for the fourth temperature-compensation range and supplies
 * the builder that describes it. The builder's generic argument is this class, so what it builds
 * is this decorator around a LongParameter.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.Conductivity.Parameters
{
    public class TemperatureCompensationMeasurementRangeRange4Parameter : LongParameterDecoratorBase, ITemperatureCompensationMeasurementRangeRange4Parameter
    {
        public TemperatureCompensationMeasurementRangeRange4Parameter(LongParameter parameter) : base(parameter)
        {
        }

       
        /// <summary>
        /// Sets the variable id, sub-index 4 and title, then adds the shared measurement-range
        /// states through a builder extension. The result is returned as the non-generic builder
        /// interface.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder()
        {
            return new LongParameterBuilder<TemperatureCompensationMeasurementRangeRange4Parameter>()
                .WithVariableId("V_Cond_Input_Temp_Comp_Rng4")
                .WithSubIndex(4)
                .WithTitle("Measurement range")
                .AddTemperatureCompensationMeasurementRangeParameterStates();
        }
    }
}
