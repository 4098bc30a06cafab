using System;
using System.IO;
using System.Linq;
using Autofac;
using Caliburn.Micro;
using Lorsavo.Sdl.SdlClientLibrary;
using Lorsavo.Sdl.SdlClientLibrary.Uds;
using LorsavoDevice;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.Notifications;
using Ralrarex.Common.Sdl.Devices;
using Ralrarex.Common.Sdl.Import.Loader;
using Ralrarex.Common.Sdl.SensorPlugin.DeviceLayer.DeviceModel.Services;
using Ralrarex.Common.SensorPlugin.DeviceLayer;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.Sensors.HOGxxx;
using Ralrarex.Plugins.Sensors.HOGxxx.Groups.LeftPane.Events;
using Ralrarex.Plugins.Sensors.HOGxxx.Parameters;
using Ralrarex.Plugins.Sensors.HOGxxx.Utils.Events.StatusCode;
using Ralrarex.Tests.Common;
using Ralrarex.Tests.Ui;
using Xunit;

namespace Ralrarex.Tests.HOGxxx
{
    /// <summary>
    /// The HOGxxx encoder (part 039) as an SDL sensor on the SDL stand-in (UART), its variables
    /// those of the profile the plugin's provider loads. The plugin's models attach long
    /// parameters, whose device states hold a WPF colour: building one needs WPF at run time, so
    /// the job stops at the model type the start's manager picks; the event log's decoding runs on
    /// a model of the log parameters alone.
    /// </summary>
    [Collection(AppDataCollection.Name)]
    public sealed class HOGxxxPluginTests : IDisposable
    {
        private const ushort Node = 0x10;
        private static readonly string ProfilePath = Path.Combine(Directory.GetCurrentDirectory(), @"Plugins\Sensors\HOGxxx\HOG820Profile.sdl");
        private readonly SdlUartDevice _device = new(Node);
        private readonly IServiceLayer _serviceLayer;

        public HOGxxxPluginTests()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(ProfilePath)!);
            File.WriteAllText(ProfilePath, """
                <sdl_core>
                  <param name="SDL_DID_POWER_SUPPLY" did="0x0301" type="float32" />
                  <monitoring name="SDL_DID_EVENT_LOG" did="0x0310" type="byteArray" />
                </sdl_core>
                """);
            _serviceLayer = SdlClientBuilder.Create().WithCustomSerialPortImplementation((_, _) => _device).WithUartTp20("COM-test").WithP2ServerMax(2000).Build();
        }

        public void Dispose()
        {
            _serviceLayer.Dispose();
            File.Delete(ProfilePath);
        }

        public class EventLogModel(ISensor sensor, IVariableSyncManager syncManager, IDeviceCommandFactory commandFactory, IBuilderContainer builderContainer)
            : DeviceModelBase(sensor, syncManager, commandFactory, builderContainer)
        {
            protected override void AttachParameters()
            {
                AttachParameter<EventLogParameter>();
            }
        }

        private sealed class TypeProvider(Type type) : IDeviceModelTypeProvider
        {
            public Type GetDeviceModelType(ISensor sensor) => type;
        }

        private SdlSensor Encoder(uint variant, ISdlProfileProvider profiles)
        {
            var identity = new SdlSensorIdentity { NodeId = Node, VendorId = 1, ProductId = 0x301, VariantId = variant, SerialNumber = "HOG-4711" };
            var sensor = new SdlSensor(new SdlClient(_serviceLayer, Node), identity);
            sensor.SetProfile(profiles.LoadProfile(identity));
            return sensor;
        }

        [Fact]
        public void The_encoder_gets_the_model_of_its_variant_and_its_profiles_variables_read_and_write_the_device()
        {
            using var container = StartTests.BuildContainer();
            var profiles = container.Resolve<ISdlProfileProvider>();
            var models = container.Resolve<IDeviceModelManager>();
            _device.Server.Identifiers[0x0301] = new byte[] { 0x41, 0xC4, 0x00, 0x00 };

            var encoder = Encoder(1, profiles);
            var supply = encoder.GetVariable<IFloatSensorVariable>("SDL_DID_POWER_SUPPLY");
            supply.ReadFromDevice();
            var read = supply.Value;
            supply.Value = 12f;
            supply.WriteToDevice();
            // The sample application's profile (variant 2) is not installed.
            var sample = Encoder(2, profiles);

            Assert.True(models.ExistsDeviceModelFor<HOGxxxDeviceModel820>(encoder));
            Assert.Equal(24.5f, read);
            Assert.Equal(new byte[] { 0x41, 0x40, 0x00, 0x00 }, _device.Server.Identifiers[0x0301]);
            Assert.False(encoder.GetVariable<ISensorVariable>("SDL_DID_EVENT_LOG").IsWritable);
            Assert.True(models.ExistsDeviceModelFor<HOGxxxDeviceModel0x9999>(sample));
            Assert.Empty(sample.Variables);
        }

        /// <summary>
        /// The routines group's store routine runs on the encoder through the start's routine
        /// service, which hands back the routine's result record.
        /// </summary>
        [Fact]
        public void A_hogxxx_routine_runs_on_the_encoder_through_the_starts_routine_service()
        {
            using var container = StartTests.BuildContainer();
            var routines = container.Resolve<DeviceRoutineService>();
            routines.AssignDevice(Encoder(1, container.Resolve<ISdlProfileProvider>()));
            _device.Server.RoutineResults[(ushort)HogRoutines.SaveToDevice] = new byte[] { 0 };

            var result = routines.ExecuteRoutine((ushort)HogRoutines.SaveToDevice, new byte[2], 2000);

            Assert.Equal(new byte[] { 0 }, result);
        }

        [Fact]
        public void The_event_log_lists_whole_records_by_event_number_with_their_category_and_details()
        {
            var services = new ContainerBuilder();
            services.RegisterInstance(new NotificationService(new EventAggregator())).As<INotificationService>();
            services.RegisterInstance(new VariableSyncManager(new VariableRestoreManager())).As<IVariableSyncManager>();
            services.RegisterType<DeviceCommandFactory>().As<IDeviceCommandFactory>();
            services.RegisterType<BuilderContainerFactory>().As<IBuilderContainerFactory>();
            services.RegisterType<DeviceModelManager>().As<IDeviceModelManager>().SingleInstance();
            services.RegisterInstance(new TypeProvider(typeof(EventLogModel))).As<IDeviceModelTypeProvider>();
            using var container = services.Build();
            // Event 7: position 1, an error at startup (category byte 0xC2), too little light and
            // a multiturn value error; event 3: info, a parameter load (details 0b1000); then 5
            // bytes of an unfinished record.
            _device.Server.Identifiers[0x0310] = new byte[] { 0, 0, 0, 7, 0x00, 0xC2, 0x00, 0x82, 0, 0, 0, 0, 0, 0, 0, 0 }
                .Concat(new byte[] { 0, 0, 0, 3, 0x00, 0x08, 0x00, 0x08, 0, 0, 0, 0, 0, 0, 0, 0 })
                .Concat(new byte[] { 0, 0, 0, 9, 0 }).ToArray();
            var log = container.Resolve<IDeviceModelManager>().GetDeviceModelFor(Encoder(1, new Ralrarex.Plugins.Sensors.HOGxxx.Connection.ProfileProvider()))
                .GetParameter<IEventLogParameter>();
            log.ForceUpdate();

            var entries = log.GetLogEntries().ToList();
            var position = (Position10CategoryDetails)entries[1].StatusCode.EventDetailedInfo;
            var info = (InfoCategoryDetails)entries[0].StatusCode.EventDetailedInfo;

            Assert.Equal(new[] { 3, 7 }, entries.Select(e => e.EventNo));
            Assert.Equal((false, true, true, true), (entries[1].StatusCode.EventCategory.Position0, entries[1].StatusCode.EventCategory.Position1,
                entries[1].StatusCode.EventCategory.InitializationStartup, entries[1].StatusCode.EventCategory.ErrorWarning));
            Assert.Equal((true, true, false), (position.TooLittleLight, position.MultiturnValueError, position.TooMuchLight));
            Assert.Equal((true, Ralrarex.Plugins.Sensors.HOGxxx.Utils.Events.Enums.ParameterOperation.ParameterLoad), (entries[0].StatusCode.EventCategory.Info, info.ParameterOperation));
        }

        /// <summary>
        /// The hysteresis of speed monitors A and B, each next to its limits in hertz, shows the
        /// same unit.
        /// </summary>
        [Fact]
        public void The_speed_1_and_speed_2_hysteresis_are_both_in_revolutions_per_second()
        {
            var speed1 = (IFloatParameter)Speed1HysteresisMaxParameter.GetBuilder().Build(null);
            var speed2 = (IFloatParameter)Speed2HysteresisMaxParameter.GetBuilder().Build(null);

            Assert.Equal((Unit.RevolutionsPerSecond, Unit.RevolutionsPerSecond), (speed1.Unit, speed2.Unit));
        }

        /// <summary>
        /// An event whose category has no flag after an application environment event: the
        /// environment details are those of the new event, none.
        /// </summary>
        [Fact]
        public void The_environment_details_of_an_event_without_details_are_empty()
        {
            var details = new EventDetailsGroupViewModel();

            details.ShowDetails(new EventStatusCode(0x00840001));
            details.ShowDetails(new EventStatusCode(0x00800000));

            Assert.Null(details.EnvironmentDetailsViewModel.OverloadLD3);
        }
    }
}
