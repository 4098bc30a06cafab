using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Autofac;
using IoLinkMaster.StandIn;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.Can;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.Import.CanOpen;
using Ralrarex.Tests.Common;
using Ralrarex.Tests.Ui;
using Xunit;

namespace Ralrarex.Tests.Devices
{
    /// <summary>
    /// The device manager of the start's container: an IO-Link master (the master stand-in) and
    /// the CAN interfaces of the Ixxat plugin (over the driver stand-in) connected through it.
    /// </summary>
    [Collection(AppDataCollection.Name)]
    public class DeviceManagerTests
    {
        /// <summary>
        /// Upper bound for each awaited frame or state change, so a frame that never arrives fails
        /// the test instead of hanging it.
        /// </summary>
        private static readonly TimeSpan Timeout = TimeSpan.FromSeconds(10);

        [Fact]
        public async Task A_master_is_connected_with_its_sensor_found_by_its_parameters_reconnected_and_disconnected_and_a_refused_one_retried()
        {
            using var container = StartTests.BuildContainer();
            var manager = container.Resolve<IDeviceManager>();
            var events = new List<string>();
            // Events are kept as text in arrival order, so the later assertion checks both their
            // order and that there is exactly one of each.
            manager.DeviceCreated += (_, e) => events.Add("created " + e.Device.Identity.Name);
            manager.DeviceRemoved += (_, e) => events.Add("removed " + e.Device.Identity.Name);
            var standIn = new StandInMaster("COM7", 2);
            // The direct parameter page at index 0 is written before the port connects, so a
            // device is present when the master is connected and the first port's sensor can be
            // asserted.
            standIn.Ports[0].WriteParameter(0, 0, SensorOnStandIn.DirectParameterPage);
            standIn.Ports[0].Connect();

            Assert.True(await manager.ConnectDevice(new StandInConnection(standIn), null));
            var master = Assert.IsAssignableFrom<IIoLinkMaster>(Assert.Single(manager.Workstation.SubDevices));
            Assert.NotNull(master.Ports.First().Sensor);
            Assert.Same(master, manager.GetConnectedDevice(new UsbComPortParameters { ComPort = "COM7" }));
            Assert.Null(manager.GetConnectedDevice(new UsbComPortParameters { ComPort = "COM8" }));

            // The master is disconnected directly rather than through the manager, so it stays on
            // the workstation; ReconnectDevice brings it back without a second created event, as
            // the event list below confirms.
            await master.Disconnect();
            Assert.True(await manager.ReconnectDevice(master));
            Assert.True(master.Connected);

            // Disconnecting through the manager removes the master from the workstation and raises
            // the single DeviceRemoved.
            await manager.Disconnect(master);
            Assert.Equal(new[] { "created " + master.Identity.Name, "removed " + master.Identity.Name }, events);
            Assert.Empty(manager.Workstation.SubDevices);
            Assert.False(master.Connected);

            var refused = new RefusedConnection();
            // maxRetries: 2 means one first attempt plus two retries, hence three attempts
            // counted; the failed connect leaves the workstation empty.
            Assert.False(await manager.ConnectDevice(refused, null, maxRetries: 2));
            Assert.Equal(3, refused.Attempts);
            Assert.Empty(manager.Workstation.SubDevices);
        }

        [Fact]
        public async Task Ixxat_adapters_become_CAN_interfaces_whose_channels_carry_frames_and_a_frame_nobody_acknowledges_is_an_error()
        {
            using var container = StartTests.BuildContainer();
            var channels = await IxxatChannels.Connect(container);
            // Each element is the single channel of one interface, in the order the workstation
            // lists the interfaces.
            var (a, b) = (channels[0], channels[1]);
            // Both ends of the shared bus are set to the same baud rate before any frame is sent.
            a.CurrentBaudRate = b.CurrentBaudRate = BaudRate.BaudRate500;
            // RunContinuationsAsynchronously keeps the test's await from resuming inline on the
            // thread that raises the signal.
            var received = new TaskCompletionSource<CanFrame>(TaskCreationOptions.RunContinuationsAsynchronously);
            var sent = new TaskCompletionSource<CanFrame>(TaskCreationOptions.RunContinuationsAsynchronously);
            // The filter passes only identifier 0x123, so the first frame (0x100) must not
            // complete received; only the second one does.
            using var receiving = b.Subscribe(s => received.TrySetResult(s.Value), new CanMessageIdFilter(0x123));
            // The transmit signal reports a's own sends, so sent completes with the first frame,
            // 0x100.
            using var sending = a.TransmitSignal.Subscribe(s => sent.TrySetResult(s.Value));

            a.Send(0x100, new byte[] { 9 });
            a.Send(0x123, new byte[] { 1, 2, 3 });

            var frame = await received.Task.WaitAsync(Timeout);
            // b sees a's 0x123 frame as received data with the payload a sent.
            Assert.Equal((0x123u, Direction.Receive, MessageType.Data), (frame.Id, frame.Direction, frame.MessageType));
            Assert.Equal(new byte[] { 1, 2, 3 }, frame.Data);
            var sentFrame = await sent.Task.WaitAsync(Timeout);
            Assert.Equal((0x100u, Direction.Transmit), (sentFrame.Id, sentFrame.Direction));

            var manager = container.Resolve<IDeviceManager>();
            // With b disconnected, no other node remains on the shared bus to acknowledge a frame,
            // so a's next send must drive a into DeviceState.Error.
            await manager.Disconnect(b.Device);
            var error = new TaskCompletionSource<DeviceState>(TaskCreationOptions.RunContinuationsAsynchronously);
            // The first state change raised after subscribing completes the task with a's state at
            // that moment.
            a.StateChanged += (_, _) => error.TrySetResult(a.State);
            a.Send(0x123, new byte[] { 4 });
            Assert.Equal(DeviceState.Error, await error.Task.WaitAsync(Timeout));
        }

        /// <summary>
        /// A master's connection at which no master answers; counts the attempts.
        /// </summary>
        private sealed class RefusedConnection : IIoLinkMasterConnection
        {
            /// <summary>
            /// Incremented on every ConnectAsync call, before the throw, so it counts the first
            /// attempt and each retry.
            /// </summary>
            public int Attempts { get; private set; }

            public IDeviceConnectionParameters ConnectionParameters => new UsbComPortParameters { ComPort = "COM9" };

            public Task<IDeviceApi> ConnectAsync()
            {
                Attempts++;
                // Throws before any task is returned, so the manager sees the failure at the call
                // itself.
                throw new IOException("No master answers on COM9.");
            }

            public Task DisconnectAsync() => Task.CompletedTask;
        }
    }
}
