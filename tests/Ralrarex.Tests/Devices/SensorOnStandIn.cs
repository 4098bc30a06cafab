using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using Caliburn.Micro;
using IoLinkMaster.StandIn;
using Ralrarex.Common.Configuration;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.Devices.IoLink.Variables;
using Ralrarex.Common.Import.IoLink.DataItem;
using Ralrarex.Common.Import.IoLink;
using Ralrarex.Common.Import.IoLink.Loader;
using Ralrarex.Common.MetaData;
using Ralrarex.Common.Notifications;
using Ralrarex.Common.Services.Names;
using Ralrarex.Common.Signals;

namespace Ralrarex.Tests.Devices
{
    /// <summary>
    /// The test device of Import/TestDevice-IODD1.1.xml on port 1 of the master stand-in, reached as
    /// the program reaches it: its IODD installed in the data folder (a temporary one: users are in
    /// the AppDataCollection) and found by the IoddManager, the master built by the
    /// IoLinkMasterFactory, the sensor made when the device comes up, holding the parameters given,
    /// and synced by the VariableSyncManager.
    /// </summary>
    internal sealed class SensorOnStandIn : IDisposable
    {
        // Direct parameter page 1: revision 1.1, 3 bytes in, 8 bits out, vendor 888, device 70001.
        internal static readonly byte[] DirectParameterPage = { 0, 0, 0, 1, 0x11, 0x82, 0x08, 0x03, 0x78, 0x01, 0x11, 0x71, 0, 0, 0, 0 };

        private readonly IIoLinkMaster _master;

        public SensorOnStandIn(params (int Index, byte[] Value)[] parameters)
            : this(File.ReadAllText(IoddFile()), "TestDevice", DirectParameterPage, parameters)
        {
        }

        /// <summary>
        /// The test device under another identity: its IODD and its direct parameter page name the
        /// vendor and device id.
        /// </summary>
        public SensorOnStandIn(int vendorId, int deviceId)
            : this(File.ReadAllText(IoddFile()).Replace("vendorId=\"888\"", $"vendorId=\"{vendorId}\"")
                .Replace("deviceId=\"70001\"", $"deviceId=\"{deviceId}\""), $"Test{vendorId}-{deviceId}", vendorId, deviceId)
        {
        }

        /// <summary>
        /// A device of its own: the IODD text (installed under the given name) and the vendor and
        /// device id its direct parameter page gives.
        /// </summary>
        public SensorOnStandIn(string iodd, string name, int vendorId, int deviceId, params (int Index, byte[] Value)[] parameters)
            : this(iodd, name, DirectParameterPage.Take(7).Concat(BitConverter.GetBytes(vendorId).Take(2).Reverse())
                .Concat(BitConverter.GetBytes(deviceId).Take(3).Reverse()).Concat(new byte[4]).ToArray(), parameters)
        {
        }

        private SensorOnStandIn(string iodd, string name, byte[] directParameterPage, (int Index, byte[] Value)[] parameters)
        {
            var paths = new DefaultPathConfiguration();
            var folder = Directory.CreateDirectory(Path.Combine(paths.DataPath, "Iodd", name)).FullName;
            File.WriteAllText(Path.Combine(folder, name + "-IODD1.1.xml"), iodd);
            var notifications = new NotificationService(new EventAggregator());
            var ioddManager = new IoddManager(new IoddImporter(new IoddLoader(), notifications, null), paths);
            IConnectedDeviceFactory masterFactory = new IoLinkMasterFactory(ioddManager, null, null, SyncManager, notifications,
                new NoMetaData(), new SensorVariableFactory(), Names, new IolSensorIoddExtensionsFactory());
            var standIn = new StandInMaster("M1", 2);
            _master = (IIoLinkMaster)masterFactory.Create(new StandInConnection(standIn));
            _master.Connect().GetAwaiter().GetResult();
            Device = standIn.Ports[0];
            Device.WriteParameter(0, 0, directParameterPage);
            foreach (var (index, value) in parameters)
            {
                Device.WriteParameter(index, 0, value);
            }

            Device.Connect();
            Port = _master.Ports.First();
            Sensor = Port.Sensor;
            // The sync manager's first pass reads each variable once: it runs here, before a
            // test's own reads and writes.
            SyncEngine.TriggerUpdate().GetAwaiter().GetResult();
        }

        public StandInPort Device { get; }
        public IIoLinkPort Port { get; }
        public IIoLinkSensor Sensor { get; }
        public VariableSyncManager SyncManager { get; } = new VariableSyncManager(new VariableRestoreManager());
        public NameService Names { get; } = new NameService(new ConfigurationService(new DefaultPathConfiguration(), new ConfigNamingConvention(), null));
        public IVariableSyncEngine SyncEngine => SyncManager.GetSyncEngine(Sensor);

        public static byte[] Text(string text, int length) => text.PadRight(length, '\0').Select(c => (byte)c).ToArray();

        public void Dispose()
        {
            _master.Disconnect().GetAwaiter().GetResult();
            SyncManager.Dispose();
        }

        internal static string IoddFile([CallerFilePath] string source = "")
            => Path.Combine(Path.GetDirectoryName(source)!, "..", "Import", "TestDevice-IODD1.1.xml");

        internal class NoMetaData : IMetaDataBuilder
        {
            public IEnumerable<IMetaData> CreateMetaData(int vendorId, int deviceId, string groupName, DataItemBase item) => Enumerable.Empty<IMetaData>();
        }
    }
}
