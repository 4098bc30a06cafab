/*
 * Builds reset and teach commands with the plugins' builders and runs them against a sensor on an
 * in-process device, in a container that holds only a NotificationService. The first test checks
 * the byte each command leaves at index 2, and checks that the teach re-reads the gain parameter
 * attached to it as a dependent. The second test checks that all four SSC counter reset builders
 * target one command variable.
 */
using Autofac;
using Caliburn.Micro;
using Ralrarex.Common.Notifications;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Reset;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Reset.SscCounters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.SetPoints.Static2Point.SetPoint1;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Tests.Common;
using Ralrarex.Tests.Devices;
using Xunit;

namespace Ralrarex.Tests.SensorPlugin
{
    /// <summary>
    /// Reset and teach commands of the plugins' builders write their IO-Link system command to the
    /// device; a teach re-reads the parameters that depend on it.
    /// </summary>
    [Collection(AppDataCollection.Name)]
    public class CommandTests
    {
        [Fact]
        public void Reset_and_teach_write_their_system_command_and_the_teach_refreshes_its_dependent_parameter()
        {
            using var setup = new SensorOnStandIn();
            var services = new ContainerBuilder();
            services.RegisterInstance(new NotificationService(new EventAggregator())).As<INotificationService>();
            using var container = services.Build();
            // The gain parameter gets the setup's sync engine and sensor so that the teach's
            // refresh can read it from the device.
            var gain = (IFloatParameter)new FloatParameterBuilder<FloatParameter>().WithVariableId("V_Gain").Build(container);
            gain.SetSyncEngine(setup.SyncEngine);
            gain.AssignDevice(setup.Sensor);
            var reset = DeviceResetCommand.GetBuilder().Build(container);
            var teachBuilder = TeachSp1Tp1Command.GetBuilder();
            teachBuilder.AddDependentParameterInstance(gain);
            var teach = teachBuilder.Build(container);
            teachBuilder.AddDependentParametersAfterBuild(null);
            reset.AssignDevice(setup.Sensor);
            teach.AssignDevice(setup.Sensor);

            Assert.True(reset.SendCommand());
            // The value is read right after the reset, before the teach writes to the same index.
            var afterReset = setup.Device.ReadParameter(2, 0, 8);
            // 0x40000000 as a big-endian IEEE 754 float is sign 0, exponent 128 (2^1) and mantissa
            // 0, so 2.0, which is the value gain must hold once the teach has refreshed it.
            setup.Device.WriteParameter(66, 0, new byte[] { 0x40, 0x00, 0x00, 0x00 });
            Assert.True(teach.SendCommand());

            Assert.Equal(new byte[] { 128 }, afterReset);
            // The reset left 128 at this index, and the teach overwrote it with 67.
            Assert.Equal(new byte[] { 67 }, setup.Device.ReadParameter(2, 0, 8));
            Assert.Equal(2f, gain.Value);
        }

        [Fact]
        public void Every_ssc_counter_reset_writes_its_code_to_the_same_command_variable()
        {
            var resets = new[] { Ssc1CounterResetCommand.GetBuilder(), Ssc2CounterResetCommand.GetBuilder(),
                Ssc3CounterResetCommand.GetBuilder(), Ssc4CounterResetCommand.GetBuilder() };

            Assert.All(resets, reset => Assert.Equal("V_LorsavoCommands", reset.VariableId));
        }
    }
}
