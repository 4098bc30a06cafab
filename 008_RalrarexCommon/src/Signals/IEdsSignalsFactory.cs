/*
 * Builds signals from a CANopen device description together with a PDO service.
 */
using System.Collections.Generic;
using Ralrarex.Common.Devices.CanOpen.Pdo;
using Ralrarex.Common.Import.CanOpen;

namespace Ralrarex.Common.Signals
{
    public interface IEdsSignalsFactory
    {
        IEnumerable<ISignal> Create(IDeviceDescription eds, IPdoService pdoService);
    }
}
