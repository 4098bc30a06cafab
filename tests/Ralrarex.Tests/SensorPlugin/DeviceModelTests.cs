using System;
using Autofac;
using Caliburn.Micro;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.Notifications;
using Ralrarex.Common.SensorPlugin.DeviceLayer;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.SetPoints.Static2Point.SetPoint1;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Display;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Temperature;
using Ralrarex.Tests.Common;
using Ralrarex.Tests.Devices;
using Xunit;

namespace Ralrarex.Tests.SensorPlugin
{
    /// <summary>
    /// A plugin-style device model, reached through the device model manager as the program's
    /// pages reach it, built from the attached builders and assigned to the device.
    /// </summary>
    [Collection(AppDataCollection.Name)]
    public class DeviceModelTests
    {
        /// <summary>
        /// Attaches a gain parameter on V_Gain and a text parameter on V_Tag, both at sub-index 0,
        /// plus a teach command tied to the gain parameter.
        /// </summary>
        public class TankModel(ISensor sensor, IVariableSyncManager syncManager, IDeviceCommandFactory commandFactory, IBuilderContainer builderContainer)
            : DeviceModelBase(sensor, syncManager, commandFactory, builderContainer)
        {
            protected override void AttachParameters()
            {
                AttachParameter<CpuTemperatureParameter>().WithVariableId("V_Gain").WithSubIndex(0).WithTitle("Gain");
                AttachParameter<DisplayHighLimitMessageParameter>().WithVariableId("V_Tag").WithSubIndex(0);
            }

            protected override void AttachCommands() => AttachCommand<TeachSp1Tp1Command>().WithDependentParameter<CpuTemperatureParameter>();
        }

        public class OtherModel(ISensor sensor, IVariableSyncManager syncManager, IDeviceCommandFactory commandFactory, IBuilderContainer builderContainer)
            : DeviceModelBase(sensor, syncManager, commandFactory, builderContainer);

        /// <summary>
        /// Returns the same type for every sensor. When that type is null, the manager returns no
        /// model, as the none container shows.
        /// </summary>
        private class TypeProvider(Type type) : IDeviceModelTypeProvider
        {
            public Type GetDeviceModelType(ISensor sensor) => type;
        }

        internal static IContainer CreateServices(SensorOnStandIn setup, params Type[] modelTypes)
        {
            var services = new ContainerBuilder();
            services.RegisterInstance(new NotificationService(new EventAggregator())).As<INotificationService>();
            services.RegisterInstance(setup.SyncManager).As<IVariableSyncManager>().ExternallyOwned();
            services.RegisterType<DeviceCommandFactory>().As<IDeviceCommandFactory>();
            services.RegisterType<BuilderContainerFactory>().As<IBuilderContainerFactory>();
            // SingleInstance gives one manager per container, so a model it has built is kept
            // between calls on that container.
            services.RegisterType<DeviceModelManager>().As<IDeviceModelManager>().SingleInstance();
            foreach (var type in modelTypes)
            {
                // One provider per model type. Two providers for the same sensor make
                // GetDeviceModelFor throw MoreThanOneDeviceModelException.
                services.RegisterInstance(new TypeProvider(type)).As<IDeviceModelTypeProvider>();
            }

            return services.Build();
        }

        [Fact]
        public void The_manager_builds_the_plugin_model_of_the_sensor_whose_parameters_read_their_values_from_the_device()
        {
            // Read as a big-endian IEEE 754 single, the first value's four bytes are 1.5, the gain
            // the test expects. The second value is Tank 7 as 16-byte text.
            using var setup = new SensorOnStandIn((66, new byte[] { 0x3F, 0xC0, 0x00, 0x00 }), (67, SensorOnStandIn.Text("Tank 7", 16)));
            using var services = CreateServices(setup, typeof(TankModel));

            var model = services.Resolve<IDeviceModelManager>().GetDeviceModelFor(setup.Sensor);
            var gain = model.GetParameter<CpuTemperatureParameter>();
            var tag = model.GetParameter<DisplayHighLimitMessageParameter>();
            // ForceUpdate reads each value from the device before it is asserted.
            gain.ForceUpdate();
            tag.ForceUpdate();

            Assert.Equal(("Gain", 1.5f, "Tank 7"), (gain.Title, gain.Value, tag.Value));
            Assert.NotNull(model.GetCommand<TeachSp1Tp1Command>());
        }

        [Fact]
        public void The_manager_keeps_one_model_per_sensor_until_it_is_disposed_and_refuses_unknown_or_ambiguous_sensors()
        {
            using var setup = new SensorOnStandIn();
            var device = setup.Sensor;
            using var tank = CreateServices(setup, typeof(TankModel));
            // The cast makes the params array hold one null element instead of passing a null
            // array, so this container gets one provider that returns no type.
            using var none = CreateServices(setup, (Type)null);
            using var both = CreateServices(setup, typeof(TankModel), typeof(OtherModel));
            var manager = tank.Resolve<IDeviceModelManager>();

            var model = manager.GetDeviceModelFor(device);
            var again = manager.GetDeviceModelFor(device);
            // Disconnecting leaves the kept model's parameters without an assigned device, and the
            // manager builds a new model on its next call.
            setup.Device.Disconnect();

            Assert.Same(model, again);
            Assert.False(model.GetParameter<CpuTemperatureParameter>().IsDeviceAssigned);
            Assert.NotSame(model, manager.GetDeviceModelFor(device));
            // Only the TankModel provider is registered in this container, so only TankModel
            // exists for the device.
            Assert.Equal((true, false), (manager.ExistsDeviceModelFor<TankModel>(device), manager.ExistsDeviceModelFor<OtherModel>(device)));
            Assert.Null(none.Resolve<IDeviceModelManager>().GetDeviceModelFor(device));
            Assert.Throws<MoreThanOneDeviceModelException>(() => both.Resolve<IDeviceModelManager>().GetDeviceModelFor(device));
        }
    }
}
