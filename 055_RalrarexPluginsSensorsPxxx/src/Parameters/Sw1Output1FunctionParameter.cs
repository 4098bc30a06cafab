using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.Pxxx.Parameters
{
    /// <summary>
    /// Device model key and typed access for <see cref="Sw1Output1FunctionParameter"/>.
    /// </summary>
    public interface ISw1Output1FunctionParameter : ILongParameter
    {
    }

    /// <summary>
    /// Output 1's function: the switching output 1 routes to it. Output 1 lays out its settings as
    /// output 2 does (function, then overlay three sub-indices further on: 2 and 5, as 12 and 15).
    /// </summary>
    public class Sw1Output1FunctionParameter : LongParameterDecoratorBase, ISw1Output1FunctionParameter
    {
        public Sw1Output1FunctionParameter(LongParameter parameter) : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder() => new LongParameterBuilder<Sw1Output1FunctionParameter>()
            .WithTitle("Output 1 function")
            .WithVariableId("V_Switch_Output_Settings")
            .WithSubIndex(2)
            .WithStates<Sw1Output1FunctionStates>();
    }
}
