/*
 * Binds one USB COM-port parameter set to a lazily created MasterApi and caches it. The api is
 * kept only after a successful connect, and disconnecting disposes it so that the next connect
 * builds a fresh one.
 */
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;

namespace Ralrarex.Plugins.IoLinkMasters.Elnero;

public class DeviceConnection : IIoLinkMasterConnection
{
    private readonly UsbComPortParameters _parameters;
    private readonly IServerCoordinator _serverCoordinator;
    private MasterApi? _masterApi;

    /// <summary>
    /// Rejects any parameter type other than UsbComPortParameters with an ArgumentException at
    /// construction.
    /// </summary>
    public DeviceConnection(IDeviceConnectionParameters connectionParameters, IServerCoordinator serverCoordinator)
    {
        _serverCoordinator = serverCoordinator;
        if (connectionParameters is UsbComPortParameters parsedParameters)
        {
            _parameters = parsedParameters;
        }
        else
        {
            throw new ArgumentException(nameof(connectionParameters));
        }
    }

    public IDeviceConnectionParameters? ConnectionParameters => _parameters;

    /// <summary>
    /// A cached api is returned without contacting the master again; otherwise the connect runs on
    /// the thread pool.
    /// </summary>
    public async Task<IDeviceApi?> ConnectAsync()
    {
        if (_masterApi != null)
        {
            return _masterApi;
        }

        return await Task.Run<MasterApi?>(async () =>
        {
            var masterApi = new MasterApi(_serverCoordinator);
            bool result = await masterApi.Connect(_parameters.ComPort);

            // Only a connected api is held, so that a refused connect is tried again next time.
            _masterApi = result ? masterApi : null;
            return _masterApi;
        });
    }

    /// <summary>
    /// Dispose runs on the thread pool, and the field is cleared afterwards, so a later
    /// ConnectAsync starts over.
    /// </summary>
    public async Task DisconnectAsync()
    {
        if (_masterApi != null)
        {
            await Task.Run(() =>
            {
                _masterApi.Dispose();
                _masterApi = null;
            });
        }
    }
}
