/*
 * Exposes the simulated 4-20 mA output level as a long parameter in milliamperes, the counterpart
 * to the simulation mode parameter. GetBuilder binds it to V_Iout_Simulation at sub-index 5, the
 * same variable id the mode uses at sub-index 2, so a change to that id has to be made in both
 * builders.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.Pxxx.Parameters
{
    /// <summary>
    /// Device model key and typed access for <see cref="FourTwentyMaOutputSimulationValueParameter"/>.
    /// </summary>
    public interface IFourTwentyMaOutputSimulationValueParameter : ILongParameter
    {
    }

    public class FourTwentyMaOutputSimulationValueParameter : LongParameterDecoratorBase, IFourTwentyMaOutputSimulationValueParameter
    {
        public FourTwentyMaOutputSimulationValueParameter(ILongParameter parameter)
            : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // As with the error current, the factor 0.001 with three decimals means that, if the
            // factor multiplies the stored integer, 20000 shows as 20.000 mA.
            return new LongParameterBuilder<FourTwentyMaOutputSimulationValueParameter>()
                .WithVariableId("V_Iout_Simulation")
                .WithSubIndex(5)
                .WithTitle("4-20mA output simulation value")
                .WithUnit(Unit.Milliampere)
                .WithFactor(0.001)
                .WithNumberFormat(NumberFormat.ThreeDecimal)
                ;
        }
    }
}
