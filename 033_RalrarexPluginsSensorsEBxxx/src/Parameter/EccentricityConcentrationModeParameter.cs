/*
 * Wraps a LongParameter in a decorator that exposes the device's mode choice as
 * IEccentricityConcentrationModeParameter. GetBuilder ties the parameter to sub-index 1 of the
 * device variable V_ConcentricityCompensation. It also replaces the device's states with three
 * named values.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;
using Ralrarex.Common.Utils;
using System.ComponentModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.EBxxx.Parameter;

/// <summary>
/// This is an implementation of a generic, writable <see cref="ILongParameter"/>.
/// </summary>
public class EccentricityConcentrationModeParameter : LongParameterDecoratorBase, IEccentricityConcentrationModeParameter
{
    public EccentricityConcentrationModeParameter(LongParameter parameter) : base(parameter)
    {
    }

    /// <summary>
    /// Each enum value equals the raw number paired with it in GetBuilder, so the two lists must
    /// change together.
    /// </summary>
    public enum States
    {
        [Description("Disabled")]
        Disabled = 0,
        [Description("Static")]
        Static = 1,
        [Description("Dynamic")]
        Dynamic = 2,
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        return new LongParameterBuilder<EccentricityConcentrationModeParameter>().WithTitle("Mode")
            .WithVariableId("V_ConcentricityCompensation")
            .WithSubIndex(1)
            .WithOverwritingStates(new List<DeviceState>
            {
                new(0, States.Disabled),
                new(1, States.Static),
                new(2, States.Dynamic),
            });
    }
}
