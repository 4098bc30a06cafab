/*
 * Decorates a float device parameter for the second temperature-compensation range and gives a
 * static builder that pairs its variable id, sub-index and title with this type.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;

namespace Ralrarex.Plugins.Sensors.Conductivity.Parameters
{
    public class TemperatureCompensationRange2Parameter : FloatParameterDecoratorBase, ITemperatureCompensationRange2Parameter
    {
        public TemperatureCompensationRange2Parameter(FloatParameter parameter) : base(parameter)
        {
        }

       
        /// <summary>
        /// This shares sub-index 2 and the "% / K" title with the other range decorators, so a
        /// copy-paste error in the Rng2 variable id would go unnoticed.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder()
        {
            return new FloatParameterBuilder<TemperatureCompensationRange2Parameter>()
                .WithVariableId("V_Cond_Input_Temp_Comp_Rng2")
                .WithSubIndex(2)
                .WithTitle("% / K");
        }
    }
}
