/*
 * Pairs a settings item and a mappings item for each of the four transmit PDOs.
 */
namespace Ralrarex.Common.Devices.CanOpen.Pdo
{
    public enum TxPdoConfigItem
    {
        TxPdo1Settings,
        TxPdo1Mappings,
        TxPdo2Settings,
        TxPdo2Mappings,
        TxPdo3Settings,
        TxPdo3Mappings,
        TxPdo4Settings,
        TxPdo4Mappings
    }
}
