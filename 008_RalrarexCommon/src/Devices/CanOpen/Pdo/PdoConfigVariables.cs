namespace Ralrarex.Common.Devices.CanOpen.Pdo;

/// <summary>
/// The PDO variables a configuration service is built from; no caller reads members of it yet.
/// </summary>
public class PdoConfigVariables
{
}
