/*
 * Drives a Flex pressure sensor over ModBus RTU, simulated by FlexModBusSensor, whose registers
 * the constructor seeds with a product code, serial number and parameter values. Connect is the
 * shared path: it parses TestPbmx.fdd from the assets folder, connects through FlexDeviceManager,
 * and returns the master's sensor. That sensor's variables read and write the registers, which the
 * tests inspect directly, and the device's request log shows the frames sent. Other tests reach
 * single parts: the ModBus application layer, the ConfigBus and Slim accessors over DispatchProxy
 * fakes that record calls, batch writing, factory reset with a model from a small Autofac
 * container, the description manager, and the PDF export.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Autofac;
using Caliburn.Micro;
using LorsavoDevice;
using PdfSharpCore.Pdf.IO;
using Ralrarex.Common.Configuration;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.Flex.DeviceDescription;
using Ralrarex.Common.Flex.DeviceDescription.ModBus;
using Ralrarex.Common.Flex.Devices;
using Ralrarex.Common.Flex.Devices.ConfigBus.Instructions;
using Ralrarex.Common.Flex.Devices.FlexCom;
using Ralrarex.Common.Flex.Devices.MetaData;
using Ralrarex.Common.Flex.Devices.Slim;
using Ralrarex.Common.Flex.DeviceDescription.Slim;
using Ralrarex.Common.Flex.Protocol.Application.ConfigBus;
using Ralrarex.Common.Flex.Protocol.DataLink.Slim;
using Ralrarex.Common.Import.DataItem;
using Ralrarex.Common.MetaData;
using Ralrarex.Common.Flex.Devices.ModBus;
using Ralrarex.Common.Flex.Protocol;
using Ralrarex.Common.Flex.Protocol.Application.ModBus;
using Ralrarex.Common.Flex.Protocol.DataLink.ModBus;
using Ralrarex.Common.Flex.SensorPlugin.DeviceLayer.DeviceModel.Parameters.FactoryResetHandling;
using Ralrarex.Common.Flex.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ValueChangeHandling;
using Ralrarex.Common.Flex.Utils;
using Ralrarex.Common.Notifications;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Reset.FactorySettings;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Common.Services.BackgroundTasks;
using Ralrarex.Common.Services.Names;
using Ralrarex.Tests.Devices;
using Xunit;

namespace Ralrarex.Tests.Flex
{
    /// <summary>
    /// A Flex pressure sensor on ModBus RTU (the stand-in device) reached through the program's
    /// device manager, protocol layers and device description.
    /// </summary>
    public partial class FlexSensorTests
    {
        /// <summary>
        /// Holding register addresses used both to seed the device and to check what a write did;
        /// the description test asserts the damping address equals the one in the FDD.
        /// </summary>
        private const ushort DampingRegister = 69;
        /// <summary>
        /// Batch writing clears this flag to 0 before its writes and sets it back to 1 after them,
        /// as the request order in the batch test shows.
        /// </summary>
        private const ushort ConfigOkRegister = 70;
        /// <summary>
        /// Only one byte of this register belongs to the FilterLevel variable, so its two bytes
        /// differ to show which one changes.
        /// </summary>
        private const ushort FilterRegister = 71;
        private const ushort ResetRegister = 100;

        /// <summary>
        /// A new device for each test, so register changes made by one test do not reach another.
        /// </summary>
        private readonly FlexModBusSensor _device = new();
        private readonly FlexMaster _master;
        /// <summary>
        /// The same notification service goes to the device manager and to the value change
        /// handler.
        /// </summary>
        private readonly NotificationService _notifications = new(new EventAggregator());

        public FlexSensorTests()
        {
            // Product code from register 0 over three registers and serial number from register 3
            // over two. The identity test expects these back, and the refusal test overwrites the
            // product code.
            _device.SetText(0, "PWBPM1", 3);
            _device.SetText(3, "SN42", 2);
            _device.HoldingRegisters[DampingRegister] = 100;
            _device.HoldingRegisters[ConfigOkRegister] = 1;
            // 0x1234 makes the bytes distinct: the variable reads 0x34, and a write must keep
            // 0x12.
            _device.HoldingRegisters[FilterRegister] = 0x1234;
            _device.HoldingRegisters[ResetRegister] = 0;
            _master = new FlexMaster(_device, new ModBusSensorFactory(new NameService(new ConfigurationService(new DefaultPathConfiguration(), new ConfigNamingConvention(), null)), new FlexFactorySelector()), new FlexProtocolFactory());
        }

        private static string FddFolder => Path.Combine(new DefaultPathConfiguration().AssetsPath, FddFileProvider.FddFolderName);

        private static string FddText => File.ReadAllText(Path.Combine(FddFolder, "TestPbmx.fdd"));

        private async Task<IFlexSensor> Connect()
        {
            var description = new FlexDescription(new FddParser().ParseText(FddText));
            var manager = new FlexDeviceManager(_notifications);
            // silent: true connects without user-facing notices. The second assertion checks that
            // the manager maps the sensor back to this very master.
            Assert.True(await manager.ConnectDevice(_master, new[] { description }, silent: true));
            Assert.Same(_master, manager.GetConnectedFlexMaster(_master.Sensor));
            return _master.Sensor;
        }

        /// <summary>
        /// The sync manager's first pass reads every variable once; a value changed before that
        /// pass is read over, so the tests change values only after it (as a user does).
        /// </summary>
        private static async Task FirstSyncDone(IFlexSensor sensor)
        {
            // Polls every 25 ms for at most 400 passes, about ten seconds. It returns without
            // failing if time runs out, so a late sync shows up only as a wrong value afterwards.
            for (var i = 0; i < 400 && sensor.Variables.Any(v => v.State.Type != VariableState.SyncWithDevice); i++)
            {
                await Task.Delay(25);
            }
        }

        [Fact]
        public async Task Device_manager_finds_and_identifies_the_sensor()
        {
            var sensor = await Connect();

            // The sensor id is the FDD's DeviceId, 55659, the same id the description manager test
            // looks up.
            Assert.Equal("55659", sensor.Id);
            Assert.Equal("PBMx test", sensor.Name);
            var identity = (FlexDeviceIdentity)sensor.Identity;
            Assert.Equal("SN42", identity.SerialNumber);
            Assert.Equal("PWBPM1", identity.ProductId);
        }

        [Fact]
        public async Task A_sensor_of_another_type_is_refused()
        {
            // Changed before connecting, so the identity check against the description's product
            // code fails and ConnectDevice returns false.
            _device.SetText(0, "XYZ123", 3);
            var manager = new FlexDeviceManager(_notifications);

            var description = new FlexDescription(new FddParser().ParseText(FddText));
            Assert.False(await manager.ConnectDevice(_master, new[] { description }, silent: true));
        }

        [Fact]
        public async Task A_parameter_written_reaches_the_device_and_is_read_back()
        {
            var damping = (await Connect()).GetVariable<ISensorVariable<ulong?>>("DampingTimeMS");
            damping.ReadFromDevice();
            Assert.Equal(100UL, damping.Value);

            damping.Value = 250;
            damping.WriteToDevice();
            // The write has reached the register when WriteToDevice returns.
            Assert.Equal(250, _device.HoldingRegisters[DampingRegister]);

            // Changed behind the sensor's back, so the following read proves the value comes from
            // the device and not from the variable's last value.
            _device.HoldingRegisters[DampingRegister] = 300;
            damping.ReadFromDevice();
            Assert.Equal(300UL, damping.Value);
        }

        [Fact]
        public async Task A_value_that_is_one_byte_of_a_register_leaves_the_other_byte_as_it_is()
        {
            var filter = (await Connect()).GetVariable<ISensorVariable<ulong?>>("FilterLevel");
            filter.ReadFromDevice();
            Assert.Equal(0x34UL, filter.Value);

            filter.Value = 0x56;
            filter.WriteToDevice();
            // 0x1234 with the low byte replaced by 0x56 gives 0x1256, so the high byte 0x12 stays.
            Assert.Equal(0x1256, _device.HoldingRegisters[FilterRegister]);
        }

        [Fact]
        public async Task Batch_write_holds_changes_back_and_writes_them_inside_the_config_flag()
        {
            var sensor = await Connect();
            var syncEngine = new VariableSyncManager(new VariableRestoreManager()).GetSyncEngine(sensor);
            var handler = new FlexParameterValueChangeHandler(sensor, syncEngine, new BatchWriteProcessHooks(), _notifications, 0);
            await FirstSyncDone(sensor);
            var damping = sensor.GetVariable<ISensorVariable<ulong?>>("DampingTimeMS");

            damping.Value = 400;
            // While held back, the register still has its old value of 100 and the variable waits
            // in PendingChanges.
            handler.HandleChangedValue(null, damping);
            Assert.Equal(100, _device.HoldingRegisters[DampingRegister]);
            Assert.Contains(damping, handler.PendingChanges);

            // Cleared so only the requests of the write pass are examined.
            _device.Requests.Clear();
            await handler.WritePendingChanges(new StringProgress());

            Assert.Equal(400, _device.HoldingRegisters[DampingRegister]);
            // 0x06 is ModBus Write Single Register. In an RTU frame, byte 3 is the low byte of the
            // register address and byte 5 the low byte of the value. For 400 = 0x0190, that low
            // byte is 0x90 = 144.
            var writes = _device.Requests.Where(r => r[1] == 0x06).Select(r => (r[3], r[5])).ToList();
            // The damping write lies between clearing and setting the config flag; no other
            // single-register writes occur.
            Assert.Equal(new[] { ((byte)ConfigOkRegister, (byte)0), ((byte)DampingRegister, (byte)144), ((byte)ConfigOkRegister, (byte)1) }, writes);
            Assert.Empty(handler.PendingChanges);
        }

        [Fact]
        public async Task Factory_reset_sends_the_models_reset_command_and_reads_the_restored_values()
        {
            // Sets register 100 as the reset register and 50 as the damping's factory value; the
            // test expects 50 in the variable after the reset.
            _device.ResetRegister = ResetRegister;
            _device.FactoryValues[DampingRegister] = 50;
            var sensor = await Connect();
            var syncManager = new VariableSyncManager(new VariableRestoreManager());
            // DeviceModelManager needs these services. PbmxModelType answers PbmxModel for every
            // sensor, so the model gets exactly the one reset command that PbmxModel attaches.
            var services = new ContainerBuilder();
            services.RegisterInstance(_notifications).As<INotificationService>();
            services.RegisterInstance(syncManager).As<IVariableSyncManager>();
            services.RegisterType<DeviceCommandFactory>().As<IDeviceCommandFactory>();
            services.RegisterType<BuilderContainerFactory>().As<IBuilderContainerFactory>();
            services.RegisterType<DeviceModelManager>().As<IDeviceModelManager>();
            services.RegisterInstance<IDeviceModelTypeProvider>(new PbmxModelType());
            using var container = services.Build();
            var model = container.Resolve<IDeviceModelManager>().GetDeviceModelFor(sensor);

            // The factory picks the strategy for this sensor; the IsType assertion below proves it
            // chose PbmxResetStrategy.
            var strategy = new FlexFactoryResetStrategyFactory().Create(sensor, syncManager.GetSyncEngine(sensor), model);
            await strategy.PerformFactoryReset(new StringProgress(), model.GetCommand<FactoryResetCommand>());

            Assert.IsType<PbmxResetStrategy>(strategy);
            // Value 1 and the FactoryReset variable come from PbmxModel's command, and register
            // 100 is the device's reset register.
            Assert.Contains(_device.Requests, r => r[1] == 0x06 && r[3] == ResetRegister && r[5] == 1);
            // Read after the reset, the damping shows the factory value, so the strategy reread
            // the variables.
            Assert.Equal(50UL, sensor.GetVariable<ISensorVariable<ulong?>>("DampingTimeMS").Value);
        }

        [Fact]
        public void Fdd_descriptions_and_connections_are_imported_and_a_broken_file_is_left_out()
        {
            var broken = Path.Combine(FddFolder, "broken.fdd");
            // Truncated JSON, which the parser cannot read.
            File.WriteAllText(broken, "{ \"Name\": ");
            var manager = new FlexDescriptionManager(new FddFileProvider(new DefaultPathConfiguration()), new FddParser());

            var description = manager.GetDeviceDescription(55659).DeviceDescription;

            // Single proves the broken file was left out and TestPbmx.fdd is the only description
            // in the folder.
            Assert.Single(manager.GetDeviceDescriptions());
            Assert.Equal(FlexProtocolType.ModBus, description.ProtocolType);
            var damping = description.Variables.OfType<ModBusHoldingRegisterVariable>().Single(v => v.Name == "DampingTimeMS");
            Assert.Equal(DampingRegister, damping.RegisterAddress);
            // The first combined variable in the description is built from three sub-variables.
            Assert.Equal(3, description.Variables.OfType<ModBusCombinedVariable>().First().SubVariables.Count);
            Assert.IsType<ModBusCommand>(description.Commands.Single());
            Assert.Equal(new ushort[] { 55659 }, manager.GetConnections().Single().DeviceIds);
            // Deleted only when every assertion passed; a failing test leaves the file in the
            // assets folder.
            File.Delete(broken);
        }

        [Fact]
        public async Task Parameter_set_exports_to_a_pdf_with_names_and_values()
        {
            var sensor = await Connect();
            // A GUID in the name keeps runs apart; the export writes its PDF beside this path with
            // the extension changed to .pdf.
            var path = Path.Combine(Path.GetTempPath(), $"flex-{Guid.NewGuid():N}.parameter");
            var values = new[] { new FlexParameterExportObject("DampingTimeMS", "100", "Settings") };

            new PdfExportHandler().CreatePdfDocumentation(sensor, values, path);

            var pdf = Path.ChangeExtension(path, ".pdf");
            var document = PdfReader.Open(pdf, PdfDocumentOpenMode.ReadOnly);
            // Takes each page's content streams decoded from their filters and joins them as
            // Latin-1, so text drawn on the page appears as plain strings. "(PBMx" matches the
            // start of a PDF string literal.
            var contents = document.Pages.Cast<PdfSharpCore.Pdf.PdfPage>().SelectMany(p =>
                Enumerable.Range(0, p.Contents.Elements.Count).Select(i => p.Contents.Elements.GetDictionary(i).Stream.UnfilteredValue));
            var text = string.Concat(contents.Select(Encoding.Latin1.GetString));
            Assert.Contains("DampingTimeMS", text);
            Assert.Contains("100", text);
            Assert.Contains("(PBMx", text);
            Assert.Contains("SN42", text);
            File.Delete(pdf);
        }

        [Fact]
        public void An_exception_response_of_the_device_is_raised()
        {
            // Opened here because the data link is used without a master, and no master opens the
            // device.
            _device.Open();
            var layer = new ModBusApplicationLayer(new ModBusRtuDataLink(_device));

            // Register 200 is outside the device, which answers with ModBus exception 0x02,
            // Illegal Data Address. Function 0x41 is unsupported and gives 0x01, Illegal Function.
            var ex = Assert.Throws<ModBusException>(() => layer.ReadHoldingRegister(200));
            Assert.Equal(0x02, ex.ExceptionCode);
            Assert.Equal(0x01, Assert.Throws<ModBusException>(() => layer.SendFunction(0x41, null, null)).ExceptionCode);
        }

        [Fact]
        public void A_configbus_measurement_is_cut_from_the_whole_response()
        {
            var calls = new List<string>();
            // Every call on the fake layer returns bytes 0 to 62. A bit offset of 32 is byte 4, so
            // the expected measurement is bytes 4 to 7 of that whole response.
            var layer = Fake<IConfigBusApplicationLayer>(calls, _ => Enumerable.Range(0, 63).Select(i => (byte)i).ToArray());
            var item = new GenericDataItem(new IMetaData[] { new FlexInstructionMetaData<ReadInstructions>(ReadInstructions.Measurement), new BitOffsetMetaData(32) });

            Assert.Equal(new byte[] { 4, 5, 6, 7 }, new Ralrarex.Common.Flex.Devices.ConfigBus.DataItemAccessor(layer).ReadVariable(item));
        }

        [Fact]
        public void A_slim_item_in_the_high_area_is_read_at_its_offset_in_that_area()
        {
            var calls = new List<string>();
            var slim = Fake<ISlimProtocol>(calls, m => (byte)0);
            // The address 0x1A8 lies above 0x100, so it is read from the high RAM area at 0x1A8 −
            // 0x100 = 0xA8 = 168, which the recorded call shows.
            var item = new GenericDataItem(new IMetaData[] { new IdMetaData("Offset"), new AddressMetaData(0x1A8), new MemoryAreaMetaData(MemoryArea.RAM) });

            new Ralrarex.Common.Flex.Devices.Slim.DataItemAccessor(slim).ReadVariable(item);

            Assert.Equal(new[] { "ReadMemory ReadHighRam 168" }, calls);
        }

        [Fact]
        public void A_pp20_serial_number_below_1000_is_interpreted()
        {
            Assert.EndsWith("X-0042-", SpecialVariableHandling.InterpretPP20SerialNumber(new byte[] { 0xE5, 0x07, 3, 7, 42, 0, 0, 0 }));
        }

        private static T Fake<T>(List<string> calls, Func<MethodInfo, object> answer) where T : class
        {
            // DispatchProxy.Create generates a type that implements T and derives from FakeProxy.
            // The cast goes through object because T and FakeProxy are unrelated at compile time.
            var fake = DispatchProxy.Create<T, FakeProxy>();
            ((FakeProxy)(object)fake).Calls = calls;
            ((FakeProxy)(object)fake).Answer = answer;
            return fake;
        }

        public class FakeProxy : DispatchProxy
        {
            public List<string> Calls;
            public Func<MethodInfo, object> Answer;

            protected override object Invoke(MethodInfo targetMethod, object[] args)
            {
                // Records each call as the method name followed by its arguments joined by spaces,
                // the form the Slim test compares against.
                Calls.Add($"{targetMethod.Name} {string.Join(" ", args)}");
                // The reply depends only on which method was called, not on its arguments.
                return Answer(targetMethod);
            }
        }

        public class PbmxModel(ISensor sensor, IVariableSyncManager syncManager, IDeviceCommandFactory commandFactory, IBuilderContainer builderContainer)
            : DeviceModelBase(sensor, syncManager, commandFactory, builderContainer)
        {
            /// <summary>
            /// The model's only command: a factory reset that writes 1 to the FactoryReset
            /// variable.
            /// </summary>
            protected override void AttachCommands() => AttachCommand<FactoryResetCommand>().WithVariableId("FactoryReset").WithValue(1);
        }

        private sealed class PbmxModelType : IDeviceModelTypeProvider
        {
            /// <summary>
            /// Always PbmxModel, whatever the sensor, so DeviceModelManager builds this model in
            /// the reset test.
            /// </summary>
            public Type GetDeviceModelType(ISensor sensor) => typeof(PbmxModel);
        }
    }
}
