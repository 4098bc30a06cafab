using System;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ValueChangeHandling;

/// <summary>
/// To display specific values of a sensor parameter given in at its value variable.
/// </summary>
public interface IValueConverter<T>
{
    /// <summary>
    /// Raised when the conversion rule itself changes, so bound views must convert their displayed
    /// values again.
    /// </summary>
    event EventHandler ConversionChanged;

    /// <summary>
    /// Convert and ConvertBack are expected to be inverse to each other, so a displayed value can
    /// be turned back into a stored value.
    /// </summary>
    T Convert(T value);
    T ConvertBack(T value);
}
