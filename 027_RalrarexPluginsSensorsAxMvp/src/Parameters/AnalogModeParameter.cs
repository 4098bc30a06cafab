/*
 * Exposes one analog-mode parameter per channel over a shared base that decorates a long device
 * parameter. The base reports whether the mode is inactive and makes the builder, which binds the
 * "V_AnalogMode" variable at the channel's sub-index. Four sealed-by-use subclasses each fix one
 * channel number and carry a per-channel empty interface, so the model can ask for a channel's
 * mode by type.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ProvidingInterfaces;

namespace Ralrarex.Plugins.Sensors.AxMvp.Parameters;

/// <summary>
/// The analog mode of a channel (V_AnalogMode, sub-index 1 to 4 for channels X0 to X3): its
/// states are the device model's, a range (voltage and current modules) or a sensor type
/// (resistance thermometer modules); it also gives the channel's signal its factor.
/// </summary>
public abstract class AnalogModeParameterBase(LongParameter parameter) : LongParameterDecoratorBase(parameter), IAnalogModeParameter, IFactorProvidingParameter
{
    /// <summary>
    /// Checks both the UI and RTD state sets' Inactive state, so one call covers either kind of
    /// mode.
    /// </summary>
    public bool IsInactive() => IsStateActive(DeviceFunctionParameter.UiStates.Inactive) || IsStateActive(DeviceFunctionParameter.RtdStates.Inactive);

    /// <summary>
    /// T picks the decorator type the builder creates; channel is zero-based, so channel 2 yields
    /// sub-index 3.
    /// </summary>
    protected static IDeviceParameterBuilder GetBuilder<T>(int channel) where T : AnalogModeParameterBase
    {
        return new LongParameterBuilder<T>
        {
            Id = "V_AnalogMode", SubIndex = channel + 1, Title = "Analog mode"
        };
    }
}

/// <summary>
/// The empty per-channel interfaces only give each channel's parameter a distinct lookup type.
/// </summary>
public interface IAnalogModeX0Parameter : IAnalogModeParameter
{
}

public interface IAnalogModeX1Parameter : IAnalogModeParameter
{
}

public interface IAnalogModeX2Parameter : IAnalogModeParameter
{
}

public interface IAnalogModeX3Parameter : IAnalogModeParameter
{
}

public class AnalogModeX0Parameter(LongParameter parameter) : AnalogModeParameterBase(parameter), IAnalogModeX0Parameter
{
    public static IDeviceParameterBuilder GetBuilder() => GetBuilder<AnalogModeX0Parameter>(0);
}

public class AnalogModeX1Parameter(LongParameter parameter) : AnalogModeParameterBase(parameter), IAnalogModeX1Parameter
{
    public static IDeviceParameterBuilder GetBuilder() => GetBuilder<AnalogModeX1Parameter>(1);
}

public class AnalogModeX2Parameter(LongParameter parameter) : AnalogModeParameterBase(parameter), IAnalogModeX2Parameter
{
    public static IDeviceParameterBuilder GetBuilder() => GetBuilder<AnalogModeX2Parameter>(2);
}

public class AnalogModeX3Parameter(LongParameter parameter) : AnalogModeParameterBase(parameter), IAnalogModeX3Parameter
{
    /// <summary>
    /// Channel 3 gives sub-index 4, the last of the four.
    /// </summary>
    public static IDeviceParameterBuilder GetBuilder() => GetBuilder<AnalogModeX3Parameter>(3);
}
