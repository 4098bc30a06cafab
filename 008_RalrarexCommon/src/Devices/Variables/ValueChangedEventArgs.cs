namespace Ralrarex.Common.Devices.Variables;

/// <summary>
/// Raised by a sensor variable when its value changed; the new value is read from the sender.
/// </summary>
public class ValueChangedEventArgs : EventArgs
{
}
