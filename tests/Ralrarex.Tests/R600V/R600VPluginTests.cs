using System;
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;
using Autofac;
using LorsavoDevice;
using Ralrarex.Common.Devices.Can;
using Ralrarex.Common.J1939.Device;
using Ralrarex.Common.J1939.Device.Interfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.R600V;
using Ralrarex.Plugins.Sensors.R600V.DeviceModels.GroundCanopy;
using Ralrarex.Tests.Common;
using Ralrarex.Tests.Devices;
using Ralrarex.Tests.Ui;
using Xunit;

namespace Ralrarex.Tests.R600V
{
    /// <summary>
    /// The R600V plugin (part 056) in the start's container: an R600V node (the J1939 stand-in)
    /// on the channel of an Ixxat stand-in adapter, found by the container's J1939 stack with the
    /// DBC and SPN files of its firmware. The plugin's models attach long parameters, whose device
    /// states hold a WPF colour: building one needs WPF at run time, so the tests stop at the model
    /// type the manager picks.
    /// </summary>
    [Collection(AppDataCollection.Name)]
    public sealed class R600VPluginTests : IDisposable
    {
        private const byte NodeAddress = 0x80;
        private static readonly TimeSpan Timeout = TimeSpan.FromSeconds(15);
        private readonly List<IDisposable> _disposables = new();
        private IJ1939ChannelManager _channelManager;

        public void Dispose()
        {
            _channelManager?.GoOffline().Wait();
            _channelManager?.Dispose();
            foreach (var disposable in _disposables)
                disposable.Dispose();
        }

        [Fact]
        public async Task A_ground_and_canopy_sensor_gets_the_model_of_its_firmware_version()
        {
            var (container, device) = await Connect(R600V("R600VMOF_01_25_0007"));
            var models = container.Resolve<IDeviceModelManager>();

            Assert.True(device.HasVariables && device.HasSignals);
            Assert.True(models.ExistsDeviceModelFor<DeviceModelR600V_MOF_01_25_00>(device));
            Assert.False(models.ExistsDeviceModelFor<DeviceModelR600V_MOF_01_16_00>(device));
        }

        [Fact]
        public async Task A_version_of_the_family_the_plugin_does_not_list_gets_no_model()
        {
            var (container, device) = await Connect(R600V("R600VMOF_01_02_0003"));

            Assert.True(device.HasVariables && device.HasSignals);
            Assert.Null(new R600VDeviceModelTypeProvider().GetDeviceModelType(device));
            Assert.False(container.Resolve<IDeviceModelManager>().ExistsDeviceModelFor<IDeviceModel>(device));
        }

        private static J1939Node R600V(string firmware)
        {
            const ulong name = 0x54321UL | 343UL << 21 | 0x80UL << 40 | 0x10UL << 49 | 2UL << 60 | 1UL << 63;
            var node = new J1939Node(name, NodeAddress);
            node.Pgns[0xFDC5] = Encoding.ASCII.GetBytes(",A*2212399*Boom*R600V*Lorsavo*");
            node.Pgns[0xFEDA] = Encoding.ASCII.GetBytes($"BL_01_00*{firmware}*");
            return node;
        }

        private async Task<(IContainer Container, IJ1939Device Device)> Connect(J1939Node node)
        {
            var container = StartTests.BuildContainer();
            _disposables.Add(container);
            var channels = await IxxatChannels.Connect(container);
            var (channel, nodeChannel) = (channels[0], channels[1]);
            _disposables.Add(nodeChannel.Subscribe(sample => node.Receive(sample.Value.Id, sample.Value.Data), new DataFrames()));
            node.FrameSent += (id, data) => nodeChannel.Send(id, data, out _, true);
            var manager = (J1939DeviceManager)container.Resolve<IJ1939DeviceManager>();
            var created = new TaskCompletionSource<IJ1939Device>(TaskCreationOptions.RunContinuationsAsynchronously);
            manager.DevicesChanged += (_, e) =>
            {
                if (e.Event == J1939DeviceChangedEventArgs.J1939DeviceEvent.Created)
                    created.TrySetResult(e.Device);
            };
            node.Start();
            _disposables.Insert(0, node);
            _channelManager = manager.GetChannelManagerForChannel(channel);
            await _channelManager.GoOnline(J1939DeviceManager.DefaultServiceToolAddress);
            return (container, await created.Task.WaitAsync(Timeout));
        }

        private sealed class DataFrames : Ralrarex.Common.Interfaces.IFilter<CanFrame>
        {
            public bool Evaluate(CanFrame value) => value.MessageType == MessageType.Data;
        }
    }
}
