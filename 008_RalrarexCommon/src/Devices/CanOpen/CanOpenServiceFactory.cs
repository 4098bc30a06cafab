/*
 * Builds each CANopen service of a node from its channel and node ID, adding the collaborators the
 * factory holds. The SDO and LSS services share the one SDO operation factory, and the NMT
 * services share the one NMT manager. The EMCY, PDO and SYNC services take the message ID provider
 * the caller passes, so they send and listen on its identifiers. The PDO configuration service is
 * the one built from variables rather than from a channel.
 */
using Ralrarex.Common.Devices.Can;
using Ralrarex.Common.Devices.CanOpen.Lss;
using Ralrarex.Common.Devices.CanOpen.Pdo;
using Ralrarex.Common.Devices.CanOpen.Safety;
using Ralrarex.Common.Devices.CanOpen.Sdo;
using Ralrarex.Common.Devices.CanOpen.Variables;

namespace Ralrarex.Common.Devices.CanOpen;

/// <summary>
/// Creates the CANopen services of a node on a channel; the NMT services of a channel share its NMT
/// manager.
/// </summary>
public class CanOpenServiceFactory : ICanOpenServiceFactory
{
    private readonly ICanOpenNmtManager _nmtManager;
    private readonly ISdoOperationFactory _sdoOperationFactory;

    public CanOpenServiceFactory(ICanOpenNmtManager nmtManager, ISdoOperationFactory sdoOperationFactory)
    {
        _nmtManager = nmtManager;
        _sdoOperationFactory = sdoOperationFactory;
    }

    public IPdoConfigurationService CreatePdoConfigurationService(PdoConfigVariables pdoConfigVariables) =>
        new PdoConfigurationService(pdoConfigVariables);

    public ISdoService CreateSdoService(ICanChannel canChannel, int nodeId) => new SdoService(canChannel, nodeId, _sdoOperationFactory);

    public IEmcyService CreateEmcyService(ICanChannel canChannel, int nodeId, ICanOpenMessageIdProvider messageIdProvider) =>
        new EmcyService(canChannel, nodeId, messageIdProvider);

    public IPdoService CreatePdoService(ICanChannel canChannel, int nodeId, ICanOpenMessageIdProvider messageIdProvider) =>
        new PdoService(canChannel, nodeId, messageIdProvider);

    public INmtService CreateNmtService(ICanChannel canChannel, int nodeId) => new NmtService(canChannel, nodeId, _nmtManager);

    public ISyncService CreateSyncService(ICanChannel canChannel, ICanOpenMessageIdProvider messageIdProvider) =>
        new SyncService(canChannel, messageIdProvider);

    public ILssService CreateLssService(ICanChannel canChannel, INmtService nmtService, LssAddress lssAddress) =>
        new LssService(new CanOpenChannelLssService(canChannel), _sdoOperationFactory, canChannel, lssAddress);

    public ISrdoService CreateSrdoService(ICanChannel canChannel, int nodeId, INmtService nmtService,
        ICanOpenSafetyConfigurationProvider configurationProvider) => new SrdoService(canChannel, nodeId, configurationProvider);
}
