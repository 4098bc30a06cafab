/*
 * Wraps a LongParameter as a typed enable switch. The constructor passes the parameter to the
 * decorator base, and GetBuilder describes where the value lives and how its raw numbers are
 * named.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;
using Ralrarex.Common.Utils;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.ProcessValue;

public class ProcessValueSensitivityEnableParameter : LongParameterDecoratorBase, IProcessValueSensitivityEnableParameter
{
    /// <summary>
    /// Initializes a new instance of the <see cref="ProcessValueSensitivityEnableParameter"/> class.
    /// </summary>
    public ProcessValueSensitivityEnableParameter(LongParameter parameter)
        : base(parameter)
    {
    }

    /// <summary>
    /// Each member's number equals the raw value it is paired with in GetBuilder, so a raw 1 maps
    /// to Enabled and a raw 0 to Disabled.
    /// </summary>
    public enum States
    {
        Disabled = 0,
        Enabled = 1
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        return new LongParameterBuilder<ProcessValueSensitivityEnableParameter>()
            .WithVariableId("V_TaringSettings")
            .WithSubIndex(1)
            .WithTitle("Enable")
            .WithState(new DeviceState(1, States.Enabled, null))
            .WithState(new DeviceState(0, States.Disabled, null));
    }
}
