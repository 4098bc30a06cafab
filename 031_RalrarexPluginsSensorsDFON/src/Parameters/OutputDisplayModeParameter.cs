/*
 * Maps the device variable "RelAbsMode" at sub-index 0 to a three-state long parameter titled
 * "Rel/Abs". The States enum names the raw values 0, 1 and 2.
 */
namespace Ralrarex.Plugins.Sensors.DFON.Parameters;

using System.ComponentModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

public interface IOutputDisplayModeParameter : ILongParameter
{
}

public class OutputDisplayModeParameter : LongParameterDecoratorBase, IOutputDisplayModeParameter
{
    public OutputDisplayModeParameter(LongParameter parameter)
        : base(parameter)
    {
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        // Each raw number passed here equals the implicit value of its enum member, for example 2
        // and Absolute, so casting between the two gives the same pairing.
        return new LongParameterBuilder<OutputDisplayModeParameter>()
            .WithVariableId("RelAbsMode")
            .WithSubIndex(0)
            .WithTitle("Rel/Abs")
            .WithState(0, OutputDisplayModeParameter.States.Hidden)
            .WithState(1, OutputDisplayModeParameter.States.Relative)
            .WithState(2, OutputDisplayModeParameter.States.Absolute);
    }

    public enum States
    {
        /// <summary>
        /// Only Hidden carries a Description, with the text "[-]"; the other members have none.
        /// </summary>
        [Description("[-]")]
        Hidden,

        Relative,

        Absolute,
    }
}
