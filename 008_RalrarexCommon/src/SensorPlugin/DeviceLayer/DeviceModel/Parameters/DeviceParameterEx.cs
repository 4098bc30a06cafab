using System;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;
using Ralrarex.Common.Utils;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;

/// <summary>
/// Value change subscriptions and the read state of a parameter; a null parameter is passed over.
/// </summary>
public static class DeviceParameterEx
{
    public static void SubscribeValueChanged(this IDeviceParameter parameter, EventHandler<ValueChangedEventArgs<object>> handler)
    {
        if (parameter != null)
        {
            parameter.ValueChanged += handler;
        }
    }

    public static void UnsubscribeValueChanged(this IDeviceParameter parameter, EventHandler<ValueChangedEventArgs<object>> handler)
    {
        if (parameter != null)
        {
            parameter.ValueChanged -= handler;
        }
    }

    /// <summary>
    /// True while the parameter holds no value read from or written to the device yet (its state is
    /// Unknown or DefaultValue).
    /// </summary>
    public static bool IsUninitialized(this IDeviceParameter parameter)
    {
        return parameter.VariableState.IsUninitialized();
    }

    public static bool IsInitialized(this IDeviceParameter parameter)
    {
        return !parameter.IsUninitialized();
    }

    /// <summary>
    /// The value as the user reads it: a number scaled, in its number format and with its unit; an
    /// enum member by its description; anything else as text.
    /// </summary>
    public static string GetDisplayValue(this IDeviceParameter parameter)
    {
        if (parameter is INumericParameter numeric)
        {
            var number = CultureUtils.ToNumberString(numeric.ScaledValue, numeric.NumberFormat, 15);
            return numeric.Unit == Unit.None ? number : $"{number} {numeric.Unit.GetDescription()}";
        }

        return parameter.ValueObject is Enum member ? member.GetDescription() : parameter.ValueObject?.ToString() ?? string.Empty;
    }
}
