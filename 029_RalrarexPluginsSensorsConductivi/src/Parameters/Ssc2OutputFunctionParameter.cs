/*
 * Models the Ssc2 output function as a long parameter: GetBuilder binds it to V_Switch_Output_Mode
 * at sub-index 11 and maps raw values 0 to 4 onto States. That is the same variable Ssc1's output
 * function reads at sub-index 1.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Plugins.Sensors.Conductivity.Parameters;

public class Ssc2OutputFunctionParameter : LongParameterDecoratorBase, ISsc2OutputFunctionParameter
{
    public Ssc2OutputFunctionParameter(LongParameter parameter) : base(parameter) { }

    public enum States
    {
        Off = 0,
        PushPull = 1,
        PNP = 2,
        NPN = 3,
        /// <summary>
        /// IOUT is absent from the Ssc1 States enum and pairs with raw value 4 in GetBuilder.
        /// </summary>
        IOUT = 4,
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        return new LongParameterBuilder<Ssc2OutputFunctionParameter>()
            .WithVariableId("V_Switch_Output_Mode").WithSubIndex(11).WithTitle("Output function")
            .WithState(0, States.Off)
            .WithState(1, States.PushPull)
            .WithState(2, States.PNP)
            .WithState(3, States.NPN)
            .WithState(4, States.IOUT);
    }
}
