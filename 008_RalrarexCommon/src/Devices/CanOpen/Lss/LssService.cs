using System;
using System.Threading.Tasks;
using Nito.AsyncEx;
using Ralrarex.Common.Devices.Can;
using Ralrarex.Common.Devices.CanOpen.Sdo;
using Ralrarex.Common.Import.CanOpen;

namespace Ralrarex.Common.Devices.CanOpen.Lss;

/// <summary>
/// LSS of one device, addressed by its LSS address through the channel's LSS service. A new node
/// ID takes effect when the node resets its communication.
/// </summary>
public class LssService : ILssService
{
    private readonly ICanOpenChannelLssService _channelLssService;
    private readonly ISdoOperationFactory _sdoOperationFactory;
    private readonly ICanChannel _canChannel;
    private readonly LssAddress _lssAddress;

    public LssService(ICanOpenChannelLssService channelLssService, ISdoOperationFactory sdoOperationFactory, ICanChannel canChannel,
        LssAddress lssAddress)
    {
        _channelLssService = channelLssService;
        _sdoOperationFactory = sdoOperationFactory;
        _canChannel = canChannel;
        _lssAddress = lssAddress;
    }

    public void Configure(byte? newNodeId = null, BaudRate? newBaudRate = null) =>
        AsyncContext.Run(() => ConfigureAsync(newNodeId, newBaudRate));

    public Task ConfigureAsync(byte? newNodeId = null, BaudRate? newBaudRate = null) =>
        _channelLssService.ConfigureAsync(_lssAddress, newNodeId, newBaudRate);

    /// <summary>
    /// A node answers when its SDO server responds to a read of its device type (1000h), even with
    /// an abort.
    /// </summary>
    public async Task<bool> CheckNodeIdExists(byte nodeId)
    {
        try
        {
            await _sdoOperationFactory.CreateReadOperation(_canChannel, nodeId, 0x1000, 0).Execute().ConfigureAwait(false);
            return true;
        }
        catch (SdoAbortException e)
        {
            return e.AbortCode != SdoAbortCode.SDO_protocol_timed_out;
        }
        catch (Exception)
        {
            return false;
        }
    }
}
