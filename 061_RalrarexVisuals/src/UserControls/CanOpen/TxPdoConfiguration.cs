using System.Collections.Generic;
using Ralrarex.Common.Devices.CanOpen.Pdo;

namespace Ralrarex.Visuals.UserControls.CanOpen
{
    /// <summary>
    /// What the device holds for one TX PDO: its communication settings, its mappings and how many
    /// items it can map (none can be changed when the mapping is static).
    /// </summary>
    public class TxPdoConfiguration
    {
        public TxPdoConfiguration(TxPdo txPdo)
        {
            TxPdo = txPdo;
        }

        public TxPdo TxPdo { get; }

        public PdoCommunicationSettings Settings { get; set; }

        public ICollection<PdoMapping> Mappings { get; set; } = new List<PdoMapping>();

        public int NumberOfMappableItems { get; set; }

        public bool IsStaticPdoMapping { get; set; }
    }
}
