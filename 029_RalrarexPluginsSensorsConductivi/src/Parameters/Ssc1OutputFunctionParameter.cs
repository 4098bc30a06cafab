/*
 * Models the Ssc1 output function as a long parameter: GetBuilder binds the class to
 * V_Switch_Output_Mode at sub-index 1 and maps raw values 0 to 3 onto States. The constructor
 * wraps the built LongParameter.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Plugins.Sensors.Conductivity.Parameters;

public class Ssc1OutputFunctionParameter : LongParameterDecoratorBase, ISsc1OutputFunctionParameter
{
    public Ssc1OutputFunctionParameter(LongParameter parameter) : base(parameter) { }

    /// <summary>
    /// Each member's number equals the raw value it is paired with in GetBuilder, so a new state
    /// must be added to both places.
    /// </summary>
    public enum States
    {
        Off = 0,
        PushPull = 1,
        PNP = 2,
        NPN = 3,
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        return new LongParameterBuilder<Ssc1OutputFunctionParameter>()
            .WithVariableId("V_Switch_Output_Mode").WithSubIndex(1).WithTitle("Output function")
            .WithState(0, States.Off)
            .WithState(1, States.PushPull)
            .WithState(2, States.PNP)
            .WithState(3, States.NPN);
    }
}
