using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Lorsavo.Common.IO.SerialPorts;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.Flex.DeviceDescription;
using Ralrarex.Common.Flex.Devices;
using Ralrarex.Common.Flex.Devices.ModBus;
using Ralrarex.Common.Flex.Protocol;
using Ralrarex.Common.Flex.Protocol.Application.ConfigBus;
using Ralrarex.Common.Flex.Protocol.Application.FlexCom;
using Ralrarex.Common.Flex.Protocol.Application.ModBus;
using Ralrarex.Common.Flex.Protocol.DataLink.Cpx;
using Ralrarex.Common.Flex.Protocol.DataLink.Slim;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.Services.Names;

namespace Ralrarex.Tests.Flex
{
    /// <summary>
    /// Stands in for the Flex master (the interface hardware a sensor is plugged into; no part
    /// holds one): it opens its serial line with the program's protocol factory and lets the
    /// program's ModBus sensor factory find the sensor.
    /// </summary>
    internal sealed class FlexTestMaster : IFlexMaster, IFlexApi
    {
        private readonly ISerialPort _line;
        private readonly IFlexProtocolFactory _protocolFactory = new FlexProtocolFactory();

        public FlexTestMaster(ISerialPort line) => _line = line;

        public IFlexSensor Sensor { get; private set; }
        public IIdentity Identity { get; } = new FlexDeviceIdentity(new global::Ralrarex.Common.Flex.Devices.DeviceInfo { Name = "Flex test master" });
        public IEnumerable<IDevice> SubDevices => Sensor == null ? Enumerable.Empty<IDevice>() : new IDevice[] { Sensor };
        public bool Connected => _line.IsOpen;
        public IDeviceConnectionParameters ConnectionParameters => null;
        public DeviceState State => DeviceState.Online;
        public bool DirectlyConnected => true;
        public IEnumerable<IApiExtension> Extensions => Enumerable.Empty<IApiExtension>();
        public string PluginUniqueName => "FlexTest";
        public global::Ralrarex.Common.Flex.Devices.DeviceInfo DeviceInfo => null;

        public event EventHandler<DeviceStateChangedEventArgs> StateChanged;
        public event EventHandler SubDevicesChanged;
        public event EventHandler<DeviceOfflineDetectedEventArgs> DeviceOfflineDetected;
        public event EventHandler Disconnected;

        public async Task<IFlexSensor> ConnectFlexDevice(IEnumerable<FlexDescription> deviceDescription)
        {
            var factory = new ModBusSensorFactory(new Names(), new FlexFactorySelector());
            Sensor = await factory.ConnectFlexSensor(deviceDescription.ToList(), this, DoPowerCycle, CancellationToken.None);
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

        private sealed class Names : INameService
        {
            public event EventHandler<RenameEventArgs> RenameEvent;
            public void Rename(string id, string name) => RenameEvent?.Invoke(this, null);
            public void Rename(IDevice device, string name) => RenameEvent?.Invoke(this, null);
            public string GetName(string id, string defaultName = "") => defaultName;
            public string GetName(IDevice device) => device.Identity.Name;
            public StringDictionary GetDeviceNames(IDevice device) => null;
            public void RegisterDeviceNameProvider(IProvideDeviceNames device) { }
        }
    }

    /// <summary>
    /// Keeps nothing to restore, so the sync engine reads the device as it is.
    /// </summary>
    internal sealed class NoRestore : IVariableRestoreManager
    {
        public bool IsRestoring => false;
        public Task RestoreVariables(IDictionary<ISensorVariable, VariableSyncState> states, CancellationToken cancellationToken) => Task.CompletedTask;
    }
}
