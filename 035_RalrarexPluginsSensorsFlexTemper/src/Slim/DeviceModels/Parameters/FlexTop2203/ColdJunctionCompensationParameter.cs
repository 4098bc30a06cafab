/*
 * Exposes the device variable UserCJC as a long parameter titled for cold junction compensation.
 * Its value is shown through the States enum as one of three compensation modes.
 */
using System.ComponentModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using JetBrains.Annotations;

namespace Ralrarex.Plugins.Sensors.Flex.Temperature.Slim.DeviceModels.Parameters.FlexTop2203;

[UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
public class ColdJunctionCompensationParameter : LongParameterDecoratorBase
{
    public ColdJunctionCompensationParameter([NotNull] LongParameter parameter)
        : base(parameter)
    {
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        // WithStates links the enum below to the parameter, so the stored number is matched
        // against the enum values.
        return new LongParameterBuilder<ColdJunctionCompensationParameter>()
              .WithVariableId("UserCJC")
              .WithTitle("Cold junction comp.")
              .WithStates<States>();
    }

    /// <summary>
    /// The members take the implicit values 0, 1 and 2 in declaration order, so reordering them
    /// changes which mode a device value maps to.
    /// </summary>
    public enum States
    {
        [Description("Internal")]
        Internal,
        [Description("Fixed")]
        Fixed,
        [Description("External 2-wire")]
        External,
    }
}
