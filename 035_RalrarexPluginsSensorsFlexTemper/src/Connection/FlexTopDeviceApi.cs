/*
 * Identifies a FlexTop transmitter on a serial port and opens ConfigBus sessions to it. Initialize
 * creates the port and opens it briefly. During that time a temporary ConfigBus stack reads the
 * firmware version and serial number, then the port is closed again and DeviceInfo is filled in.
 * ConnectConfigBusDevice reopens the port and records the layers it builds, so
 * DisconnectFlexDevice can dispose them before closing the port. Initialize must run before
 * connecting, because the port object is created there.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Lorsavo.Common.IO.SerialPorts;
using Ralrarex.Common.Flex.Devices;
using Ralrarex.Common.Flex.Devices.ConfigBus;
using Ralrarex.Common.Flex.DeviceDescription;
using Ralrarex.Common.Flex.Protocol;
using Ralrarex.Common.Flex.Protocol.Application.ConfigBus;
using Ralrarex.Common.Flex.Protocol.Application.FlexCom;
using Ralrarex.Common.Flex.Protocol.Application.ModBus;
using Ralrarex.Common.Flex.Protocol.DataLink.Cpx;
using Ralrarex.Common.Flex.Protocol.DataLink.Slim;
using Ralrarex.Common.Logging;
using Ralrarex.Common.Interfaces;

namespace Ralrarex.Plugins.Sensors.Flex.Temperature.Connection;

public class FlexTopDeviceApi : IFlexApi
{
    private readonly string _communicationPortName;
    private readonly IFlexProtocolFactory _protocolFactory;

    private ISerialPort? _communicationPort;

    /// <summary>
    /// Collects the layers created by ConnectConfigBusDevice. Repeated connects add to it until
    /// DisconnectFlexDevice disposes the entries and empties it.
    /// </summary>
    private readonly List<IDisposable?> _disposables = [];
    private readonly ILogger _logger = Logger<FlexTopDeviceApi>.Create();


    public FlexTopDeviceApi(string communicationPort, IFlexProtocolFactory protocolFactory)
    {
        _communicationPortName = communicationPort;
        _protocolFactory = protocolFactory;
    }
    public event EventHandler? Disconnected;
    public string PluginUniqueName { get; }
    public DeviceInfo DeviceInfo { get; private set; } = null!;
    public IEnumerable<IApiExtension>? Extensions => Enumerable.Empty<IApiExtension>();

    /// <summary>
    /// Disposes only the port. The layers held in _disposables are released by
    /// DisconnectFlexDevice.
    /// </summary>
    public ValueTask DisposeAsync()
    {
        _communicationPort?.Dispose();
        return new ValueTask(Task.FromResult(true));
    }

    public Task Initialize()
    {
        // The port is only constructed here; ReadFirmwareVersionAndSerialNumber opens it and
        // closes it again.
        _communicationPort = new SerialPort(_communicationPortName);
        (string version, string serial) = ReadFirmwareVersionAndSerialNumber();
        DeviceInfo = new DeviceInfo
        {
            Name = "FlexTop over USB",
            ProductName = "Direct USB Interface",
            FirmwareVersion = version,
            SerialNumber = serial
        };
        return Task.CompletedTask;
    }

    public Task<IConfigBusApplicationLayer> ConnectConfigBusDevice(FlexDeviceDescription? product = null)
    {
        // The port must be opened again here because the identification read in Initialize left it
        // closed.
        _communicationPort!.Open();
        var configBusDataLink = _protocolFactory.CreateConfigBusDataLink(_communicationPort);
        var configBusApplicationLayer = _protocolFactory.CreateConfigBusApplicationLayer(configBusDataLink, 5);

        // The port itself is not stored. DisconnectFlexDevice closes it separately after disposing
        // these layers.
        _disposables.Add(configBusDataLink);
        _disposables.Add(configBusApplicationLayer);

        return Task.FromResult(configBusApplicationLayer);
    }

    // The USB interface carries the transmitter's ConfigBus alone.
    public Task<IFlexComApplicationLayer> ConnectFlexComDevice(FlexDeviceDescription product) => throw new NotSupportedException();

    public Task<ISlimProtocol> ConnectSlimDevice(FlexDeviceDescription product) => throw new NotSupportedException();

    public Task<ICpxProtocol> ConnectCpxDevice(FlexDeviceDescription product) => throw new NotSupportedException();

    public Task<IModBusApplicationLayer> ConnectModBusDevice(FlexDeviceDescription product) => throw new NotSupportedException();

    public async Task DisconnectFlexDevice()
    {
        // Disposal and closing run on the thread pool, so the caller is not blocked while they
        // finish.
        await Task.Run(() =>
            {
                foreach (var disposable in _disposables)
                {
                    disposable?.Dispose();
                }

                // Emptying the list means a later connect-and-disconnect cycle does not dispose
                // these layers a second time.
                _disposables.Clear();

                // An InvalidOperationException on close is logged as a warning, so the disconnect
                // still completes.
                try
                {
                    _communicationPort?.Close();
                }
                catch (InvalidOperationException ex)
                {
                    _logger.Warning(ex, "InvalidOperationException during disconnect, could be because device already offline.");
                }
            }).
            ConfigureAwait(false);
    }
    private (string version, string serial) ReadFirmwareVersionAndSerialNumber()
    {
        _communicationPort!.Open();
        using var dataLink = _protocolFactory.CreateConfigBusDataLink(_communicationPort);
        // Both using declarations dispose at the end of the method, which is after the port has
        // been closed.
        using var applicationLayer = _protocolFactory.CreateConfigBusApplicationLayer(dataLink, 5);
        string firmwareVersion = BuildFirmwareVersionString(applicationLayer.GetSoftwareVersion());
        // The serial number bytes are decoded as ASCII text.
        string serialNumber = System.Text.Encoding.ASCII.GetString(applicationLayer.ReadSerialNumber());
        _communicationPort.Close();
        return (firmwareVersion, serialNumber);
    }

    private string BuildFirmwareVersionString(byte[] data)
    {
        // Exactly three bytes are read as version parts, with D2 padding the last two; for
        // example, {1, 2, 3} becomes "1.02.03". Any other length is decoded as UTF-8 text.
        if (data != null && data.Length == 3)
        {
            return $"{data[0]}.{data[1]:D2}.{data[2]:D2}";
        }
        if (data == null)
        {
            return "";
        }

        return Encoding.UTF8.GetString(data);

    }
}
