using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Autofac;
using LorsavoDevice;
using Ralrarex.Common.App;
using Ralrarex.Common.Devices.Can;
using Ralrarex.Common.Devices.CanOpen;
using Ralrarex.Tests.Devices;
using Ralrarex.Tests.Ui;
using Xunit;

namespace Ralrarex.Tests.CanOpen
{
    /// <summary>
    /// The start's container with two Ixxat stand-in adapters on one bus: the program's CANopen
    /// layer on the first adapter's channel, a CANopen node stand-in (its dictionary from an EDS
    /// under Assets/Eds) on the second's.
    /// </summary>
    internal sealed class CanOpenNodeBus : IAsyncDisposable
    {
        private readonly List<IDisposable> _disposables = new();

        private CanOpenNodeBus(IContainer container, ICanChannel channel)
        {
            Container = container;
            Channel = channel;
        }

        public IContainer Container { get; }

        public ICanChannel Channel { get; }

        public ICanOpenDeviceManager Manager => Container.Resolve<ICanOpenDeviceManager>();

        public static Task<CanOpenNodeBus> Start(params CanOpenNode[] nodes) => Start(Array.Empty<PluginInstaller>(), nodes);

        /// <summary>
        /// The start's container with more installers (a plugin's parts that load here).
        /// </summary>
        public static async Task<CanOpenNodeBus> Start(PluginInstaller[] installers, params CanOpenNode[] nodes)
        {
            var container = StartTests.BuildContainer(null, installers);
            var channels = await IxxatChannels.Connect(container);
            var bus = new CanOpenNodeBus(container, channels[0]);
            foreach (var node in nodes)
            {
                bus._disposables.Add(channels[1].Subscribe(sample => node.Receive(sample.Value.Id, sample.Value.Data)));
                node.FrameSent += (id, data) => channels[1].Send(id, data);
                node.Start();
                bus._disposables.Insert(0, node);
            }

            return bus;
        }

        public static CanOpenNode Node(string eds, byte nodeId) => new(System.IO.Path.Combine(AppContext.BaseDirectory, "Assets", "Eds", eds), nodeId);

        /// <summary>
        /// Waits up to ten seconds for the condition.
        /// </summary>
        public static async Task Eventually(Func<bool> condition)
        {
            for (var waited = 0; !condition(); waited += 20)
            {
                Assert.True(waited < 10000, "The condition was not met in time.");
                await Task.Delay(20);
            }
        }

        public async ValueTask DisposeAsync()
        {
            foreach (var device in Manager.GetDevicesByChannel(Channel))
                await Manager.DisconnectDevice((ICanOpenDevice)device);
            _disposables.ForEach(d => d.Dispose());
            Container.Dispose();
        }
    }
}
