/*
 * Builds the CANopen services, each bound to a CAN channel. Most services also take a node ID,
 * while SYNC takes only the channel and the message ID provider. LSS and SRDO need an existing NMT
 * service, so that service must be created first.
 */
using Ralrarex.Common.Devices.Can;
using Ralrarex.Common.Devices.CanOpen.Lss;
using Ralrarex.Common.Devices.CanOpen.Pdo;
using Ralrarex.Common.Devices.CanOpen.Safety;
using Ralrarex.Common.Devices.CanOpen.Variables;

namespace Ralrarex.Common.Devices.CanOpen;

public interface ICanOpenServiceFactory : IPdoConfigurationServiceFactory
{
    ISdoService CreateSdoService(ICanChannel canChannel, int nodeId);

    IEmcyService CreateEmcyService(ICanChannel canChannel, int nodeId, ICanOpenMessageIdProvider messageIdProvider);

    IPdoService CreatePdoService(ICanChannel canChannel, int nodeId, ICanOpenMessageIdProvider messageIdProvider);

    INmtService CreateNmtService(ICanChannel canChannel, int nodeId);

    /// <summary>
    /// SYNC is built per channel with no node ID, and its message ID comes from the provider.
    /// </summary>
    ISyncService CreateSyncService(ICanChannel canChannel, ICanOpenMessageIdProvider messageIdProvider);

    /// <summary>
    /// LSS identifies its device by LssAddress rather than by node ID.
    /// </summary>
    ILssService CreateLssService(ICanChannel canChannel, INmtService nmtService, LssAddress lssAddress);

    ISrdoService CreateSrdoService(ICanChannel canChannel, int nodeId, INmtService nmtService,
        ICanOpenSafetyConfigurationProvider configurationProvider);
}
