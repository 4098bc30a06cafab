/*
 * Names the four transmit PDOs by number, each with a short and a long display text given through
 * attributes.
 */
using System.ComponentModel;
using Ralrarex.Common.Utils;

namespace Ralrarex.Common.Devices.CanOpen.Pdo
{
    /// <summary>
    /// Values start at 1, so default(TxPdo) is 0 and names no member.
    /// </summary>
    public enum TxPdo : byte
    {
        [Description("TxPDO 1")]
        [LongDescription("Transmit PDO 1")]
        TxPdo1 = 1,
        [Description("TxPDO 2")]
        [LongDescription("Transmit PDO 2")]
        TxPdo2 = 2,
        [Description("TxPDO 3")]
        [LongDescription("Transmit PDO 3")]
        TxPdo3 = 3,
        [Description("TxPDO 4")]
        [LongDescription("Transmit PDO 4")]
        TxPdo4 = 4
    }
}
