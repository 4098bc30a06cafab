/*
 * CANopen signal contract holding PDO mappings, which are added one at a time or cleared all at
 * once.
 */
using System.Collections.Generic;
using Ralrarex.Common.Devices.CanOpen.Pdo;

namespace Ralrarex.Common.Signals
{
    public interface ICanOpenSignal
    {
        IEnumerable<PdoMapping> Mappings { get; }

        void AddMapping(PdoMapping mapping);
        void ClearMappings();
    }
}
