namespace Ralrarex.Common.Devices.IoLink;

/// <summary>
/// NotConnected is the zero value and therefore the default.
/// </summary>
public enum OperationalState
{
    NotConnected,
    Operational,
    Error
}
