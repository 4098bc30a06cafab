using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reactive.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using IoLinkMaster.StandIn;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.Devices.IoLink.Variables;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.Import.IoLink;
using Ralrarex.Common.Import.IoLink.DataItem;
using Ralrarex.Common.Import.IoLink.Definitions;
using Ralrarex.Common.Import.IoLink.Loader;
using Ralrarex.Common.Import.IoLink.Loader.V1_1_3;
using Ralrarex.Common.MetaData;
using Ralrarex.Common.PluginInterfaces.IoLinkMaster;
using Ralrarex.Common.Signals;

namespace Ralrarex.Tests.SensorPlugin
{
    /// <summary>
    /// In-test sensor: the variables of Import/TestDevice-IODD1.1.xml (plus any added) read and
    /// written through a port of the master stand-in, synced by the program's own sync engine.
    /// </summary>
    internal sealed class TestDevice : IIoLinkSensor, IIoLinkSensorIoddExtensions, IIdentity, IVariableRestoreManager, IDisposable
    {
        private readonly List<ISensorVariable> _variables = new();
        private readonly VariableSyncManager _syncManager;
        private readonly ProcessDataSignal _processDataIn;
        private readonly List<ISignal> _signals;

        public TestDevice()
        {
            MasterPort = new StandInMaster("M1", 1).Ports[0];
            Accessor = new PortDataItemAccessor(MasterPort);
            Iodd = LoadIodd();
            var samples = Observable.FromEventPattern<ProcessDataChangedEventArgs>(h => MasterPort.ProcessDataChanged += h, h => MasterPort.ProcessDataChanged -= h)
                .Select(e => new Sample<ProcessData>(e.EventArgs.ProcessData, DateTime.Now));
            _processDataIn = new ProcessDataSignal("PDI", "PDI", null, samples, null);
            var processDataOut = new ProcessDataOutSignal("PDO", "PDO", null, MasterPort);
            _signals = new IoddSignalFactory(_processDataIn, null, processDataOut, Iodd, new NoMetaData()).Create().ToList();
            foreach (var item in Iodd.Variables.Enumerate())
            {
                ISensorVariable variable = item switch
                {
                    UIntegerItem u => new UIntegerSensorVariable(u, Accessor),
                    IntegerItem i => new IntegerSensorVariable(i, Accessor),
                    FloatItem f => new FloatSensorVariable(f, Accessor),
                    StringItem s => new StringSensorVariable(s, Accessor),
                    BooleanItem b => new BooleanSensorVariable(b, Accessor),
                    _ => null,
                };
                if (variable != null)
                {
                    _variables.Add(variable);
                }
            }
            _syncManager = new VariableSyncManager(this);
        }

        public StandInPort MasterPort { get; }
        public PortDataItemAccessor Accessor { get; }
        public IVariableSyncEngine SyncEngine => _syncManager.GetSyncEngine(this);
        public void Add(ISensorVariable variable) => _variables.Add(variable);

        public event EventHandler SensorDisposingEvent;
        public event PropertyChangedEventHandler PropertyChanged;
        public bool IsOperational => false;
        public bool HasDescription => true;
        public IEnumerable<ISensorVariable> Variables => _variables;
        public IEnumerable<ISignal> GetSignals() => _signals;
        public T GetVariable<T>(string variableId, int subIndex = 0) where T : ISensorVariable =>
            _variables.OfType<T>().FirstOrDefault(v => v.Id == variableId && (v.Item.RecordInfo?.SubIndex ?? 0) == subIndex);
        public T GetVariable<T>(int variableIndex, int subIndex = 0) where T : ISensorVariable =>
            _variables.OfType<T>().FirstOrDefault(v => v.Item.Index == variableIndex && (v.Item.RecordInfo?.SubIndex ?? 0) == subIndex);
        public IIdentity Identity => this;
        public string Name => "TestDevice";
        public string UniqueId => "M1:1";
        public IEnumerable<IDevice> SubDevices => Enumerable.Empty<IDevice>();
        public string CompatibilityId => "TestDevice";

        public bool IsRestoring => false;
        public Task RestoreVariables(IDictionary<ISensorVariable, VariableSyncState> states, CancellationToken cancellationToken) => Task.CompletedTask;

        public void Dispose()
        {
            SensorDisposingEvent?.Invoke(this, EventArgs.Empty);
            _syncManager.Dispose();
            _processDataIn.Dispose();
        }

        public event EventHandler<EventOccuredEventArgs> EventOccurred;
        public event EventHandler VariableWrittenEvent;
        public IDeviceInfo DeviceInfo => null;
        public string ProductId => "TestDevice";
        public IIoLinkPort Port => null;
        public IIoLinkSensorIoddExtensions IoddExt => this;
        public IEnumerable<Event> Events => Enumerable.Empty<Event>();
        public bool HasIodd => true;
        public int VendorId => 0;
        public int DeviceId => 0;
        public string CurrentIodd => null;
        public void SetIodd(Iodd iodd) => throw new NotSupportedException();
        public Iodd Iodd { get; }
        public DeviceVariantT GetDeviceVariant(string productId) => null;
        public bool IsSystemCommandSupported(SystemCommand systemCommand) => false;
        public IVariableState ExecuteSystemCommand(SystemCommand systemCommand) => throw new NotSupportedException();

        private static Iodd LoadIodd([CallerFilePath] string source = "")
        {
            var file = Path.Combine(Path.GetDirectoryName(source)!, "..", "Import", "TestDevice-IODD1.1.xml");
            var loader = new IoddLoader();
            using var stream = File.OpenRead(file);
            return Iodd.CreateInstance(loader.CreateSourceInfo(stream, IoddFileType.Xml, file), new NoStandardValues(), null, loader);
        }

        private class NoMetaData : IMetaDataBuilder
        {
            public IEnumerable<IMetaData> CreateMetaData(int vendorId, int deviceId, string groupName, DataItemBase item) => Enumerable.Empty<IMetaData>();
        }

        private class NoStandardValues : IIoddStandardValues
        {
            public DataItemBase GetItemFromDataTypes(string newValueId, string typeId) => null;
            public DataItemBase GetVariableClone(string id) => null;
            public DataItemBase GetVariableOriginal(string id) => null;
            public EventDescription GetEventDescription(int code) => null;
        }
    }
}
