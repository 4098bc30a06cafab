using System;
using System.Text;
using System.Threading.Tasks;
using Autofac;
using LorsavoDevice;
using Ralrarex.Common.J1939.Device.Interfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.R600V.DeviceModels;
using Ralrarex.Plugins.Sensors.R600V.DeviceModels.GroundCanopy;
using Ralrarex.Tests.Common;
using Ralrarex.Tests.J1939;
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
        private readonly J1939Tests _j1939 = new();

        public void Dispose() => _j1939.Dispose();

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
        public void The_fft_service_reports_no_trace_running_before_a_J1939_device_is_assigned()
        {
            Assert.False(new DeviceFftService(null, null, null).TraceRunning);
        }

        private static J1939Node R600V(string firmware)
        {
            const ulong name = 0x54321UL | 343UL << 21 | 0x80UL << 40 | 0x10UL << 49 | 2UL << 60 | 1UL << 63;
            var node = new J1939Node(name, NodeAddress);
            node.Pgns[0xFDC5] = Encoding.ASCII.GetBytes(",A*2212399*Boom*R600V*Lorsavo*");
            node.Pgns[0xFEDA] = Encoding.ASCII.GetBytes($"BL_01_00*{firmware}*");
            return node;
        }

        /// <summary>
        /// The node connected through the J1939 tests' set-up on the start's container.
        /// </summary>
        private async Task<(IContainer Container, IJ1939Device Device)> Connect(J1939Node node)
        {
            var container = StartTests.BuildContainer();
            return (container, (await _j1939.Connect(node, container)).Device);
        }
    }
}
