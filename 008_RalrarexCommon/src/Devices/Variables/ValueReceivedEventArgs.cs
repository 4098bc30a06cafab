namespace Ralrarex.Common.Devices.Variables;

/// <summary>
/// Raised by a sensor variable for every value it receives, changed or not.
/// </summary>
public class ValueReceivedEventArgs : EventArgs
{
}
