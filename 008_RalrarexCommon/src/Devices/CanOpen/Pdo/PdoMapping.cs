namespace Ralrarex.Common.Devices.CanOpen.Pdo;

/// <summary>
/// One item mapped into a TX PDO, as read from the device's mapping parameters.
/// </summary>
public class PdoMapping
{
}
