// Stand-in for a Flex master (a device: the interface a Flex sensor is plugged into, whose plugin is
// not in the tree) with the sensor on its serial line. It opens the line with the protocol factory
// and connects the sensor with the sensor factory it is given, as the master's plugin would; only
// ModBus sensors are reached, it has no power switch and no other protocol.
using Ralrarex.Common.Devices;
using Ralrarex.Common.Flex.DeviceDescription;
using Ralrarex.Common.Flex.Devices;
using Ralrarex.Common.Flex.Protocol;
using Ralrarex.Common.Flex.Protocol.Application.ConfigBus;
using Ralrarex.Common.Flex.Protocol.Application.FlexCom;
using Ralrarex.Common.Flex.Protocol.Application.ModBus;
using Ralrarex.Common.Flex.Protocol.DataLink.Cpx;
using Ralrarex.Common.Flex.Protocol.DataLink.Slim;
using Ralrarex.Common.Interfaces;
using Lorsavo.Common.IO.SerialPorts;

namespace LorsavoDevice;

public sealed class FlexMaster : IFlexMaster, IFlexApi
{
    private readonly ISerialPort _line;
    private readonly IFlexSensorFactory _sensorFactory;
    private readonly IFlexProtocolFactory _protocolFactory;

    public FlexMaster(ISerialPort line, IFlexSensorFactory sensorFactory, IFlexProtocolFactory protocolFactory)
    {
        _line = line;
        _sensorFactory = sensorFactory;
        _protocolFactory = protocolFactory;
    }

    public IFlexSensor Sensor { get; private set; }
    public IIdentity Identity { get; } = new FlexDeviceIdentity(new DeviceInfo { Name = "Flex master" });
    public IEnumerable<IDevice> SubDevices => Sensor == null ? Enumerable.Empty<IDevice>() : new IDevice[] { Sensor };
    public bool Connected => _line.IsOpen;
    public IDeviceConnectionParameters ConnectionParameters => null;
    public DeviceState State => DeviceState.Online;
    public bool DirectlyConnected => true;
    public IEnumerable<IApiExtension> Extensions => Enumerable.Empty<IApiExtension>();
    public string PluginUniqueName => "FlexMaster";
    public DeviceInfo DeviceInfo => null;

    public event EventHandler<DeviceStateChangedEventArgs> StateChanged;
    public event EventHandler SubDevicesChanged;
    public event EventHandler<DeviceOfflineDetectedEventArgs> DeviceOfflineDetected;
    public event EventHandler Disconnected;

    public async Task<IFlexSensor> ConnectFlexDevice(IEnumerable<FlexDescription> deviceDescription)
    {
        Sensor = await _sensorFactory.ConnectFlexSensor(deviceDescription.ToList(), this, DoPowerCycle, CancellationToken.None);
        return Sensor;
    }

    public Task<IModBusApplicationLayer> ConnectModBusDevice(FlexDeviceDescription product)
    {
        _line.Open();
        return Task.FromResult(_protocolFactory.CreateModBusApplicationLayer(_protocolFactory.CreateModBusDataLink(_line)));
    }

    public Task DisconnectFlexDevice()
    {
        _line.Close();
        return Task.CompletedTask;
    }

    public Task DoPowerCycle() => Task.CompletedTask;
    public Task Connect() => Task.CompletedTask;
    public Task Disconnect() => DisconnectFlexDevice();
    public Task Initialize() => Task.CompletedTask;
    public ValueTask DisposeAsync() => ValueTask.CompletedTask;
    public Task<IFlexComApplicationLayer> ConnectFlexComDevice(FlexDeviceDescription product) => throw new NotSupportedException();
    public Task<IConfigBusApplicationLayer> ConnectConfigBusDevice(FlexDeviceDescription product) => throw new NotSupportedException();
    public Task<ISlimProtocol> ConnectSlimDevice(FlexDeviceDescription product) => throw new NotSupportedException();
    public Task<ICpxProtocol> ConnectCpxDevice(FlexDeviceDescription product) => throw new NotSupportedException();
}
