/*
 * Describes the device's approvals as a long parameter that can only take one of a fixed set of
 * named states. GetBuilder links this decorator type to the variable id and title "Approvals" and
 * to the States enum. The constructor only hands the wrapped LongParameter to
 * LongParameterDecoratorBase.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using System.ComponentModel;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PBMX.Parameters;

public class ApprovalsParameter : LongParameterDecoratorBase
{
    public ApprovalsParameter(Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long.LongParameter parameter) : base(parameter)
    {
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        return new LongParameterBuilder<ApprovalsParameter>()
            .WithVariableId("Approvals")
            .WithTitle("Approvals")
            .WithStates<States>();
    }

    /// <summary>
    /// Values 0 to 7 are consecutive and "Others" is 255, so a member name such as State8 does not
    /// match its numeric value; a new entry needs a value that is not already taken.
    /// </summary>
    public enum States
    {
        [Description("Without")]
        State0 = 0,
        [Description("SIL2")]
        State1 = 1,
        [Description("FM/CSA")]
        State2 = 2,
        [Description("SIL2 and FM/CSA")]
        State3 = 3,
        [Description("Germanischer Lloyd")]
        State4 = 4,
        [Description("Railway (EN 50155)")]
        State5 = 5,
        [Description("Free of oil and grease (parts in contact with the medium)")]
        State6 = 6,
        [Description("EAC")]
        State7 = 7,
        [Description("Others")]
        State8 = 255
    }
}
