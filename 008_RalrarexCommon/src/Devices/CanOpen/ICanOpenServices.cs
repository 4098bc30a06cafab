/*
 * Bundles one instance of each CANopen service for a device. For PDO configuration it holds a
 * factory rather than a service, because that service is built from PdoConfigVariables.
 */
using Ralrarex.Common.Devices.CanOpen.Lss;
using Ralrarex.Common.Devices.CanOpen.Pdo;
using Ralrarex.Common.Devices.CanOpen.Safety;
using Ralrarex.Common.Devices.CanOpen.Variables;

namespace Ralrarex.Common.Devices.CanOpen;

public interface ICanOpenServices
{
    ISdoService SdoService { get; }

    IPdoService PdoService { get; }

    IEmcyService EmcyService { get; }

    INmtService NmtService { get; }

    ISyncService SyncService { get; }

    IPdoConfigurationServiceFactory PdoConfigurationServiceFactory { get; }

    ILssService LssService { get; }

    ISrdoService SrdoService { get; }
}
