using System.Threading.Tasks;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Boolean;
using Ralrarex.Tests.Common;
using Ralrarex.Tests.Devices;
using Ralrarex.Visuals.SensorPlugin.Utils;
using Xunit;

namespace Ralrarex.Tests.Visuals
{
    /// <summary>
    /// A page waits with its first look until the parameters it shows are read from the device.
    /// </summary>
    [Collection(AppDataCollection.Name)]
    public class PreInitializationTaskTests
    {
        [Fact]
        public async Task The_wait_ends_once_every_parameter_is_read_from_the_device()
        {
            // V_Lock (index 0x51) is not on the device yet: its first read fails.
            using var setup = new SensorOnStandIn((0x50, new byte[] { 1 }));
            var enable = new BooleanParameter("V_Enable", 0);
            var locked = new BooleanParameter("V_Lock", 0);
            enable.SetSyncEngine(setup.SyncEngine);
            enable.AssignDevice(setup.Sensor);
            locked.SetSyncEngine(setup.SyncEngine);
            locked.AssignDevice(setup.Sensor);
            var parameters = new IDeviceParameter[] { enable, locked };
            using var task = new WaitForParameterInitializedTask(parameters);
            var wait = task.Wait();

            parameters[0].ForceUpdate();
            var afterFirst = wait.IsCompleted;
            setup.Device.WriteParameter(0x51, 0, new byte[] { 0 });
            parameters[1].ForceUpdate();
            await wait.WaitAsync(System.TimeSpan.FromSeconds(10));

            Assert.False(afterFirst);
            Assert.True(task.InitializationFinished);
        }
    }
}
