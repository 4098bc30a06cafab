using System.Reflection;
using Ralrarex.Common.Devices;
using Ralrarex.Common.PluginInterfaces.IoLinkMaster;

namespace Ralrarex.Plugins.IoLinkMasters.Elnero;

/// <summary>
/// Holds one coordinator client from Connect until Dispose (a refused Connect releases it at once)
/// and exposes a single port with index 0.
/// </summary>
public class MasterApi : IIoLinkMasterApi
{
    private readonly IServerCoordinator _serverCoordinator;
    private IClientWrapper? _client;
    private int _masterId;
    private readonly List<PortApi> _ports = new();

    public MasterApi(IServerCoordinator serverCoordinator)
    {
        _serverCoordinator = serverCoordinator;
        ConnectionInfo = new ConnectionInfo(ConnectionType.Usb);
    }

    public string? PluginUniqueName => Plugin.StaticPluginUniqueName;
    public IMasterInfo? MasterInfo { get; private set; }
    public IEnumerable<IPortApi?>? PortApis => _ports;
    public ConnectionInfo? ConnectionInfo { get; }

    /// <summary>
    /// Ports are disposed first, then the master is disconnected and the client returned. Without
    /// a client from Connect, only the ports are disposed.
    /// </summary>
    public void Dispose()
    {
        foreach (var port in _ports)
        {
            port?.Dispose();
        }
        
        if (_client != null)
        {
            _client.Disconnect(_masterId);
            _serverCoordinator.ReleaseClient(_client);
        }
    }

    /// <summary>
    /// Exceptions from a port's update propagate out of ForEach and skip the remaining ports.
    /// </summary>
    public void CyclicTask()
    {
        _ports.ForEach(p => { p.TriggerUpdate(); });
    }

    public async Task<bool> Connect(string comPort)
    {
        _client = _serverCoordinator.GetClient();

        if (_client == null)
        {
            return false;
        }

        // A positive id means success; zero or negative leaves MasterInfo null and creates no
        // port.
        _masterId = await _client.ConnectAsync(comPort);

        if (_masterId > 0)
        {
            var (name, version, serialNumber) = _client.GetMasterInfo(_masterId);

            MasterInfo = new MasterInfo("USB IO-Link Master", version, serialNumber,
                _masterId.ToString(),"IOLINKMASTERTYPE_LORSAVO_USB_TMG", BaseResourcePath + "TmgMaster.png");

            var portApi = new PortApi(_client, _masterId, 0);
            _ports.Add(portApi);

            return true;
        }

        _serverCoordinator.ReleaseClient(_client);
        return false;
    }

    /// <summary>
    /// Pack URI into this assembly's Resources folder. The assembly name is read at runtime, so the
    /// path follows a rename.
    /// </summary>
    private static readonly string BaseResourcePath =
        @"pack://application:,,,/" + Assembly.GetExecutingAssembly().GetName().Name + ";component" + "/Resources/";
}
