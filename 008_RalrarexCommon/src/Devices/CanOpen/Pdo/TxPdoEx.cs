namespace Ralrarex.Common.Devices.CanOpen.Pdo;

/// <summary>
/// The configuration items of a TX PDO: its settings and its mappings, two consecutive items per
/// PDO (TxPdo1Settings, TxPdo1Mappings, TxPdo2Settings, ...).
/// </summary>
public static class TxPdoEx
{
    public static TxPdoConfigItem ToSettingsConfigItem(this TxPdo txPdo)
    {
        return (TxPdoConfigItem)(((int)txPdo - 1) * 2);
    }

    public static TxPdoConfigItem ToMappingsConfigItem(this TxPdo txPdo)
    {
        return (TxPdoConfigItem)(((int)txPdo - 1) * 2 + 1);
    }
}
