/*
 * Defines a long device parameter for the analog output alarm mode, stored at sub-index 4 of
 * "V_AnalogOutputSettings", along with the States enum that names its choices. GetBuilder
 * registers only three of the thirteen States members.
 */
using System.ComponentModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Analog.Alarm;

public class AnalogOutputAlarmModeParameter : LongParameterDecoratorBase, IAnalogOutputAlarmModeParameter
{
    public AnalogOutputAlarmModeParameter(LongParameter parameter) : base(parameter)
    {
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        // Each WithState pairs a number with a States member: 1 with Minimum, 2 with Maximum and 4
        // with Freeze. These numbers are not the enum values 0, 1 and 2.
        return new LongParameterBuilder<AnalogOutputAlarmModeParameter>()
            .WithVariableId("V_AnalogOutputSettings")
            .WithSubIndex(4)
            .WithState(new DeviceState(1, States.Minimum, null))
            .WithState(new DeviceState(2, States.Maximum, null))
            .WithState(new DeviceState(4, States.Freeze, null));
    }


    public enum States
    {
        [Description("Minimum value")] Minimum = 0,

        [Description("Maximum value")] Maximum = 1,

        [Description("Freeze")] Freeze = 2,
        
        [Description("High")] OutputHigh = 3,
        [Description("Low")] OutputLow = 4,
        [Description("Floating")] OutputFloating = 5,
        [Description("Frozen")] OutputFrozen = 6,
        [Description("Last valid")] LastValid = 7,

        [Description("No alarm")] NoAlarm = 8,

        /// <summary>
        /// Enabled is the only member with no Description attribute.
        /// </summary>
        Enabled = 9,

        [Description("Freeze and disable")] FreezeAndDisable = 10,

        [Description("High limit")] HighLimit = 11,

        [Description("Low limit")] LowLimit = 12,
    }
}
