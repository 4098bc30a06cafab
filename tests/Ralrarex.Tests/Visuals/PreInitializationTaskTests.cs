using System.Threading.Tasks;
using Ralrarex.Common.Devices.IoLink.Variables;
using Ralrarex.Common.Import.DataItem;
using Ralrarex.Common.Import.IoLink.DataItem;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Boolean;
using Ralrarex.Tests.SensorPlugin;
using Ralrarex.Visuals.SensorPlugin.Utils;
using Xunit;

namespace Ralrarex.Tests.Visuals
{
    /// <summary>
    /// A page waits with its first look until the parameters it shows are read from the device.
    /// </summary>
    public class PreInitializationTaskTests
    {
        [Fact]
        public async Task The_wait_ends_once_every_parameter_is_read_from_the_device()
        {
            using var device = new TestDevice();
            for (var i = 0; i < 2; i++)
            {
                device.Add(new BooleanSensorVariable(new BooleanItem("V_Flag" + i) { Index = 0x60 + i, AccessRights = Access.ReadWrite }, device.Accessor));
                device.MasterPort.WriteParameter(0x60 + i, 0, new byte[] { 1 });
            }
            var parameters = new BooleanParameter[2];
            for (var i = 0; i < 2; i++)
            {
                parameters[i] = new BooleanParameter("V_Flag" + i, 0);
                parameters[i].SetSyncEngine(device.SyncEngine);
                parameters[i].AssignDevice(device);
            }
            using var task = new WaitForParameterInitializedTask(parameters);
            var wait = task.Wait();

            parameters[0].ForceUpdate();
            var afterFirst = wait.IsCompleted;
            parameters[1].ForceUpdate();
            await wait.WaitAsync(System.TimeSpan.FromSeconds(10));

            Assert.False(afterFirst);
            Assert.True(task.InitializationFinished);
        }
    }
}
