using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Autofac;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.Can;
using Ralrarex.Plugins.Devices.Ixxat;
using Xunit;

namespace Ralrarex.Tests.Devices
{
    /// <summary>
    /// Two adapters of the Ixxat driver stand-in (IXXAT_VCI4_STUB_ADAPTERS; its adapters share one
    /// bus), found by the plugin's factory and connected by the device manager of the start's
    /// container, as the program connects them: the channel of each.
    /// </summary>
    internal static class IxxatChannels
    {
        public static async Task<ICanChannel[]> Connect(IContainer container)
        {
            Environment.SetEnvironmentVariable("IXXAT_VCI4_STUB_ADAPTERS", "USB-to-CAN V2 compact, USB-to-CAN V2 compact");
            var manager = container.Resolve<IDeviceManager>();
            var factory = container.Resolve<IEnumerable<IDeviceFactory>>().OfType<IxxatDeviceFactory>().Single();
            foreach (var connection in await factory.DiscoverConnections())
            {
                Assert.True(await manager.ConnectDevice(connection, factory));
            }

            return manager.Workstation.SubDevices.Cast<ICanInterface>().Select(i => Assert.Single(i.Channels)).ToArray();
        }
    }
}
