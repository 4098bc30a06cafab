/*
 * Defines the simulated output current as a long parameter in milliamperes at subindex 5 of
 * V_Remote_Opperation. It sits beside the simulation mode at subindex 2, which
 * CurrentOutputSimulationParameter uses.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.PLPxx.Parameters
{
    /// <summary>
    /// Device model key and typed access for <see cref="CurrentOutputSimulationValueParameter"/>.
    /// </summary>
    public interface ICurrentOutputSimulationValueParameter : ILongParameter
    {
    }

    public class CurrentOutputSimulationValueParameter : LongParameterDecoratorBase, ICurrentOutputSimulationValueParameter
    {
        public CurrentOutputSimulationValueParameter(LongParameter parameter) : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // The limits 2.4 and 23 are given in milliamperes, and the factor 1e-3 scales between
            // them and the stored long value, so changing either one means checking the other.
            return new LongParameterBuilder<CurrentOutputSimulationValueParameter>()
                .WithVariableId("V_Remote_Opperation")
                .WithSubIndex(5)
                .WithUnit(Unit.Milliampere)
                .WithMinLimit(2.4)
                .WithMaxLimit(23)
                .WithFactor(1e-3)
                .WithTitle("Output value");
        }
    }
}
