/*
 * Turns the process data description of an IODD into signals. Create walks the top-level data
 * items of process data in and out. Each item gets a read signal whose converter decodes the
 * item's bits from a ProcessData sample at the item's bit offset. Out items also get a writable
 * signal prefixed "SET_", whose converter encodes a value and places its bits into the Pdo array
 * of the settable target. Records are flattened recursively, every signal under one top-level item
 * gets that item's Id as its group, and item kinds other than boolean, integer, unsigned integer,
 * float and record yield no signal.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.Import.DataItem;
using Ralrarex.Common.Import.IoLink;
using Ralrarex.Common.Import.IoLink.DataItem;
using Ralrarex.Common.Import.IoLink.UserInterface;
using Ralrarex.Common.MetaData;
using Ralrarex.Common.Utils;

namespace Ralrarex.Common.Signals
{
    public class IoddSignalFactory : ISignalFactory
    {
        private readonly Iodd _iodd;
        private readonly ISignalIdBuilder _idBuilder = new DataItemSignalIdBuilder();
        private readonly IMetaDataBuilder _metaDataBuilder;
        private readonly ProcessDataOutSignal _pdoSettable;
        private readonly ProcessDataSignal _processDataIn;
        private readonly ProcessDataSignal _processDataOut;

        /// <summary>
        /// Any of the three signal arguments may be null; a missing one just leaves its kind of
        /// signal out of Create. The description must hold at least one ProcessData entry, because
        /// the first one is read by index.
        /// </summary>
        public IoddSignalFactory(ProcessDataSignal processDataIn, ProcessDataSignal processDataOut,
            ProcessDataOutSignal pdoSettable, Iodd iodd, IMetaDataBuilder metaDataBuilder)
        {
            _processDataIn = processDataIn;
            _processDataOut = processDataOut;
            _pdoSettable = pdoSettable;
            _iodd = iodd;
            _metaDataBuilder = metaDataBuilder ?? throw new ArgumentException("IMetaDataBuilder");

            // Sizes the settable target to the bit length declared for the first ProcessData's out
            // part. Nothing is resized when that out part or the settable target is missing.
            if (_iodd.IoDevice.ProfileBody.DeviceFunction.ProcessDataCollection.ProcessData[0].ProcessDataOut !=
                null)
                _pdoSettable?.Resize(
                    _iodd.IoDevice.ProfileBody.DeviceFunction.ProcessDataCollection.ProcessData[0]
                        .ProcessDataOut.bitLength);
        }

        public IEnumerable<ISignal> Create()
        {
            var signalList = new List<ISignal>();

            // The top-level item's Id becomes the group name for that item and for every item
            // nested inside it.
            foreach (DataItemBase di in _iodd.ProcessDataIn.Enumerate())
            {
                if (_processDataIn != null)
                {
                    var signals = CreateSignals(di.Id, di, _processDataIn);
                    signalList.AddRange(signals);
                }
            }

            foreach (var di in _iodd.ProcessDataOut.Enumerate())
            {
                if (_processDataOut != null)
                {
                    var signals = CreateSignals(di.Id, di, _processDataOut);
                    signalList.AddRange(signals);
                }

                // Each out item can yield two signals: a read signal on the out data and a
                // writable one on the settable target.
                if (_pdoSettable != null)
                {
                    var signals = CreateSettableSignals(di.Id, di, _pdoSettable);
                    signalList.AddRange(signals);
                }
            }

            return signalList;
        }

        private IEnumerable<ISignal> CreateSettableSignals(string groupName, DataItemBase dataItem,
            ProcessDataOutSignal target)
        {
            // The writable id is the read id with "SET_" in front. The plain id, which
            // CreateSignals uses for the same item's read signal, is passed on as
            // actualValueSignalId; a null id is passed as "".
            var id = "SET_" + _idBuilder.Build(dataItem);
            var actualValueSignalId = _idBuilder.Build(dataItem) ?? "";
            switch (dataItem)
            {
                case BooleanItem b:
                    return CreateBooleanSettableSignal(id, b, target, actualValueSignalId, groupName).ToEnumerable();
                case IntegerItem i:
                    return CreateIntegerSettableSignal(id, i, target, actualValueSignalId, groupName).ToEnumerable();
                case UIntegerItem u:
                    return CreateUIntegerSettableSignal(id, u, target, actualValueSignalId, groupName).ToEnumerable();
                case FloatItem i:
                    return CreateFloatSettableSignal(id, i, target, actualValueSignalId, groupName).ToEnumerable();
                // A record gives no signal of its own. Its items recurse with the same group and
                // target, so nested records flatten as well.
                case RecordItem r:
                    var signals = new List<ISignal>();
                    foreach (DataItemBase i in r.Items)
                        signals.AddRange(CreateSettableSignals(groupName, i, target));
                    return signals;
            }

            return Enumerable.Empty<ISignal>();
        }

        private IEnumerable<ISignal> CreateSignals(string groupName, DataItemBase dataItem,
            Signal<ProcessData> source)
        {
            // Same recursion as CreateSettableSignals, applied to the read source.
            var id = _idBuilder.Build(dataItem);
            switch (dataItem)
            {
                case BooleanItem boolean:
                    return CreateBooleanSignal(id, boolean, source, groupName).ToEnumerable();
                case IntegerItem integer:
                    return CreateIntegerSignal(id, integer, source, groupName).ToEnumerable();
                case UIntegerItem unsignedInteger:
                    return CreateUIntegerSignal(id, unsignedInteger, source, groupName).ToEnumerable();
                case FloatItem floating:
                    return CreateFloatSignal(id, floating, source, groupName).ToEnumerable();
                case RecordItem record:
                    var signals = new List<ISignal>();
                    foreach (DataItemBase item in record.Items)
                        signals.AddRange(CreateSignals(groupName, item, source));
                    return signals;
            }

            return Enumerable.Empty<ISignal>();
        }

        private ISignal CreateFloatSignal(string id, FloatItem item, Signal<ProcessData> source, string groupName)
        {
            var metaData = CreateMetaData(groupName, item);
            return new IoLinkSignal<float>(id, BuildName(item, source), metaData, source,
                pdi => new Sample<float>((float) item.FromBytes(pdi.Value.Data, item.GetBitOffset()),
                    pdi.AcquisitionTime)
            );
        }

        private ISignal CreateUIntegerSignal(string id, UIntegerItem item, Signal<ProcessData> source,
            string groupName)
        {
            var metaData = CreateMetaData(groupName, item);
            // Items wider than 32 bits are read as ulong and the rest as uint; a 12-bit item gives
            // IoLinkSignal<uint> and a 40-bit one IoLinkSignal<ulong>. The (ulong) cast unboxes,
            // so it needs FromBytes to return exactly a boxed ulong, while Convert.ToUInt32
            // accepts any convertible number in range.
            return item.BitLength > 32
                ? new IoLinkSignal<ulong>(id, BuildName(item, source), metaData, source,
                    pdi => new Sample<ulong>((ulong) item.FromBytes(pdi.Value.Data, item.GetBitOffset()),
                        pdi.AcquisitionTime)
                )
                : (ISignal) new IoLinkSignal<uint>(id, BuildName(item, source), metaData, source,
                    pdi => new Sample<uint>(Convert.ToUInt32(item.FromBytes(pdi.Value.Data, item.GetBitOffset())),
                        pdi.AcquisitionTime)
                );
        }

        private ISignal CreateIntegerSignal(string id, IntegerItem item, Signal<ProcessData> source,
            string groupName)
        {
            var metaData = CreateMetaData(groupName, item);
            // Same 32-bit split as the unsigned case, into long or int.
            return item.BitLength > 32
                ? new IoLinkSignal<long>(id, BuildName(item, source), metaData, source,
                    pdi => new Sample<long>((long) item.FromBytes(pdi.Value.Data, item.GetBitOffset()),
                        pdi.AcquisitionTime)
                )
                : (ISignal) new IoLinkSignal<int>(id, BuildName(item, source), metaData, source,
                    pdi => new Sample<int>(Convert.ToInt32(item.FromBytes(pdi.Value.Data, item.GetBitOffset())),
                        pdi.AcquisitionTime)
                );
        }

        private ISignal CreateBooleanSignal(string id, BooleanItem item, Signal<ProcessData> source,
            string groupName)
        {
            var metaData = CreateMetaData(groupName, item);
            return new IoLinkSignal<bool>(id, BuildName(item, source), metaData, source,
                pdi => new Sample<bool>((bool) item.FromBytes(pdi.Value.Data, item.GetBitOffset()),
                    pdi.AcquisitionTime)
            );
        }

        private ISignal CreateBooleanSettableSignal(string id, BooleanItem item, ProcessDataOutSignal target,
            string actualValueSignalId, string groupName)
        {
            var metaData = CreateMetaData(groupName, item);
            return new WritableIoLinkSignal<bool>(id, BuildSettableName(item), actualValueSignalId,
                metaData, target,
                data => new Sample<byte[]>(PlaceInByteArray(target.Pdo, item.ToBytes(data.Value), item),
                    data.AcquisitionTime)
            );
        }

        private ISignal CreateIntegerSettableSignal(string id, IntegerItem item, ProcessDataOutSignal target,
            string actualValueSignalId, string groupName)
        {
            var metaData = CreateMetaData(groupName, item);
            // Up to 32 bits an int, as the item's process data in signal and the writers of the
            // analog output (WritableSignal<int>) take it.
            if (item.BitLength <= 32)
                return new WritableIoLinkSignal<int>(id, BuildSettableName(item), actualValueSignalId, metaData,
                    target,
                    data => new Sample<byte[]>(PlaceInByteArray(target.Pdo, item.ToBytes(data.Value), item),
                        data.AcquisitionTime)
                );
            // Items wider than 32 bits take a long value.
            return new WritableIoLinkSignal<long>(id, BuildSettableName(item), actualValueSignalId, metaData,
                target,
                data => new Sample<byte[]>(PlaceInByteArray(target.Pdo, item.ToBytes(data.Value), item),
                    data.AcquisitionTime)
            );
        }

        private ISignal CreateUIntegerSettableSignal(string id, UIntegerItem item, ProcessDataOutSignal target,
            string actualValueSignalId, string groupName)
        {
            var metaData = CreateMetaData(groupName, item);
            // Unsigned settable signals take a ulong at any bit length, unlike their read signals,
            // which use uint up to 32 bits.
            return new WritableIoLinkSignal<ulong>(id, BuildSettableName(item), actualValueSignalId, metaData,
                target,
                data => new Sample<byte[]>(PlaceInByteArray(target.Pdo, item.ToBytes(data.Value), item),
                    data.AcquisitionTime)
            );
        }

        private ISignal CreateFloatSettableSignal(string id, FloatItem item, ProcessDataOutSignal target,
            string actualValueSignalId, string groupName)
        {
            var metaData = CreateMetaData(groupName, item);
            return new WritableIoLinkSignal<float>(id, BuildSettableName(item), actualValueSignalId, metaData,
                target,
                data => new Sample<byte[]>(PlaceInByteArray(target.Pdo, item.ToBytes(data.Value), item),
                    data.AcquisitionTime)
            );
        }

        /// <summary>
        /// PutBits writes into the target array itself and returns that same array, so every sample
        /// carries the target's whole Pdo array, not just this item's bytes. The converter lambdas
        /// read target.Pdo afresh on each call.
        /// </summary>
        private static byte[] PlaceInByteArray(byte[] target, byte[] unplaced, DataItemBase dataItem)
        {
            BitPositioner.PutBits(target, unplaced, dataItem.BitLength, dataItem.GetBitOffset());
            return target;
        }

        private IEnumerable<IMetaData> CreateMetaData(string groupName, DataItemBase item)
        {
            // Metadata for each item is built from the IODD's vendor and device ids together with
            // the group name and the item.
            return _metaDataBuilder.CreateMetaData(_iodd.VendorId, _iodd.DeviceId, groupName, item);
        }

        /// <summary>
        /// With no signal, the item's name is returned as it is, possibly null; with a signal, a
        /// null name becomes "".
        /// </summary>
        private static string BuildName(DataItemBase item, ISignal signal)
        {
            // ReSharper disable once RedundantCheckBeforeAssignment
            return signal == null ? item.Name : item.Name ?? "";
        }

        /// <summary>
        /// Settable names carry the same prefix as their ids, so an item named Speed gives
        /// "SET_Speed".
        /// </summary>
        private static string BuildSettableName(DataItemBase item)
        {
            return "SET_" + item.Name;
        }
    }

    public class GroupMetaData : IMetaData
    {
        public GroupMetaData(string group)
        {
            Group = group;
        }

        public string Group { get; }
    }


    /// <summary>
    /// Metadata recording only whether a numeric value is signed.
    /// </summary>
    public class NumericTypeMetaData : IMetaData
    {
        public NumericTypeMetaData(bool isSigned)
        {
            IsSigned = isSigned;
        }

        public bool IsSigned { get; }
    }

    /// <summary>
    /// The sub-index is exposed twice: as SubIndex and as Value for IMetaData&lt;int&gt;.
    /// </summary>
    public class SubIndexMetaData : IMetaData<int>
    {
        public SubIndexMetaData(int subIndex)
        {
            SubIndex = subIndex;
        }

        public int SubIndex { get; }

        public int Value => SubIndex;
    }

    public class SubstituteValuesMetaData : IMetaData
    {
        public SubstituteValuesMetaData(IEnumerable<SubstituteValue> valueItems)
        {
            // ToList copies the sequence once, so later changes to the source are not seen, and a
            // null sequence throws ArgumentNullException. Values is typed as ICollection but is
            // read-only, so changing it throws NotSupportedException.
            Values = valueItems.ToList().AsReadOnly();
        }

        public ICollection<SubstituteValue> Values { get; }
    }
}
