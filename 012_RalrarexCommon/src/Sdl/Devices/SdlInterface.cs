using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Lorsavo.Common.Utils.Endianness;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Sdl.Import.Loader;

namespace Ralrarex.Common.Sdl.Devices;

/// <summary>
/// An SDL line (a serial port) reached through its connection: connecting opens the line's service
/// layer; a sensor is connected at its node, its identity read through the node's client from the
/// application's identification data identifiers (those of the firmware update library) and its
/// profile taken from the first profile provider that has one.
/// </summary>
public class SdlInterface : ISdlInterface
{
    /// <summary>
    /// The node an SDL device answers at unless configured otherwise (that of the multi adapter).
    /// </summary>
    public const int DefaultNodeId = 0x01;

    private const int VariantIdDid = 0x8275;
    private const int ProfileIdDid = 0x8276;
    private const int VendorIdDid = 0x8278;
    private const int ProductIdDid = 0x8279;
    private const int ProductNameDid = 0x8280;
    private const int SerialNumberDid = 0x8284;

    private static readonly IBitConverter BitConverter = new BigEndianConverter();

    private readonly IDeviceConnection _connection;
    private readonly IEnumerable<ISdlProfileProvider> _profileProviders;
    private readonly List<SdlSensor> _sensors = new List<SdlSensor>();
    private ISdlApi _api;

    public SdlInterface(IDeviceConnection connection, IEnumerable<ISdlProfileProvider> profileProviders)
    {
        _connection = connection;
        _profileProviders = profileProviders;
        Identity = new Identity($"SDL {connection.ConnectionParameters}", $"SDL_{connection.ConnectionParameters}");
    }

    public event EventHandler<DeviceStateChangedEventArgs> StateChanged;

    public event EventHandler SubDevicesChanged;

    public IIdentity Identity { get; }

    public IEnumerable<IDevice> SubDevices => _sensors.ToList();

    public IDeviceConnectionParameters ConnectionParameters => _connection.ConnectionParameters;

    public DeviceState State { get; private set; }

    public bool Connected => State == DeviceState.Online;

    public virtual async Task Connect()
    {
        try
        {
            _api = (ISdlApi)await _connection.ConnectAsync();
            SetState(DeviceState.Online);
        }
        catch
        {
            SetState(DeviceState.Error);
            throw;
        }
    }

    public async Task Disconnect()
    {
        _sensors.ForEach(sensor => sensor.Dispose());
        _sensors.Clear();
        SubDevicesChanged?.Invoke(this, EventArgs.Empty);
        await _connection.DisconnectAsync();
        SetState(DeviceState.Offline);
    }

    /// <summary>
    /// A node that is connected already gives its sensor again.
    /// </summary>
    public async Task<ISdlSensor> ConnectDevice(int nodeId)
    {
        var sensor = _sensors.FirstOrDefault(s => ((SdlSensorIdentity)s.Identity).NodeId == nodeId);
        if (sensor != null)
        {
            return sensor;
        }

        var client = new SdlClient(_api.ServiceLayer, (ushort)nodeId);
        var identity = new SdlSensorIdentity
        {
            NodeId = nodeId,
            VendorId = BitConverter.ToUInt16(await client.ReadDataByIdentifierAsync(VendorIdDid), 0),
            ProductId = BitConverter.ToUInt16(await client.ReadDataByIdentifierAsync(ProductIdDid), 0),
            VariantId = BitConverter.ToUInt16(await client.ReadDataByIdentifierAsync(VariantIdDid), 0),
            ProfileId = BitConverter.ToUInt32(await client.ReadDataByIdentifierAsync(ProfileIdDid), 0),
            SerialNumber = Encoding.ASCII.GetString(await client.ReadDataByIdentifierAsync(SerialNumberDid)),
            ProductName = Encoding.ASCII.GetString(await client.ReadDataByIdentifierAsync(ProductNameDid))
        };
        sensor = new SdlSensor(client, identity);
        sensor.SetProfile(_profileProviders.Select(provider => provider.LoadProfile(identity)).FirstOrDefault(profile => profile != null));
        _sensors.Add(sensor);
        SubDevicesChanged?.Invoke(this, EventArgs.Empty);
        return sensor;
    }

    private void SetState(DeviceState state)
    {
        var oldState = State;
        State = state;
        if (oldState != state)
        {
            StateChanged?.Invoke(this, new DeviceStateChangedEventArgs(oldState, state));
        }
    }
}
