/*
 * Builds sensor variables for a CANopen device description, each of which reads and writes its
 * object through the given ISdoService. CreateVariables walks the objects in index order. It uses
 * CreateItem to turn each object or sub-object into a data item and Create to wrap that item in a
 * typed variable, whose read and write delegates convert between bytes and values. Arrays and
 * records also get a composite variable over their sub-objects. Create returns null for data types
 * it does not handle, and those items are left out of the result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Ralrarex.Common.Devices.CanOpen.Sdo;
using Ralrarex.Common.Devices.IoLink.Variables;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.Import.CanOpen;
using Ralrarex.Common.Import.DataItem;
using Ralrarex.Common.Import.IoLink.DataItem;
using Ralrarex.Common.MetaData;
using CanOpenDataType = Ralrarex.Common.Import.CanOpen.DataType;
using DataType = Ralrarex.Common.Import.DataItem.DataType;

namespace Ralrarex.Common.Devices.CanOpen.Variables;

/// <summary>
/// Creates the variables of a CANopen device from the objects of its description, read and
/// written by SDO. A variable object gives one variable "{index:X4}_{name}"; an array or record
/// gives one variable per sub-object, "{index:X4}_{subindex:X2}_{name}", and a composite variable
/// "{index:X4}_{name}" of its sub-objects from sub-index 1 on. Values are little endian, as CANopen
/// sends them; an object that holds no data (abort 08000024h) reads as no value. A specific constructor that is for an item makes its variable instead.
/// </summary>
public class SensorVariableFactory
{
    /// <summary>
    /// These are checked in order; the first one whose IsFor accepts an item builds that item's
    /// variable.
    /// </summary>
    private readonly IEnumerable<ISpecificVariableConstructor> _specificConstructors;

    public SensorVariableFactory(IEnumerable<ISpecificVariableConstructor> specificConstructors)
    {
        _specificConstructors = specificConstructors;
    }

    /// <summary>
    /// The variables of all objects of the description, values relative to the node ID taken for
    /// the given one.
    /// </summary>
    public IList<ISensorVariable> CreateVariables(IDeviceDescription eds, ISdoService sdoService, int nodeId)
    {
        var variables = new List<ISensorVariable>();
        foreach (var edsObject in eds.ObjectDictionary.Values.OrderBy(o => o.Index))
        {
            // An object without sub-items becomes one plain variable addressed by its index.
            if (edsObject.Items.Count == 0)
            {
                variables.Add(Create(CreateItem(edsObject, $"{edsObject.Index:X4}_{edsObject.ParameterName}", nodeId), sdoService));
                continue;
            }

            // The composite item is always ReadWrite. Any object type other than Array is marked
            // Record.
            var compositeItem = new GenericCompositeDataItem(new IMetaData[]
            {
                new IdMetaData($"{edsObject.Index:X4}_{edsObject.ParameterName}"), new IndexMetaData(edsObject.Index),
                new NameMetaData(edsObject.ParameterName), new AccessMetaData(Access.ReadWrite),
                new DataTypeMetaData(edsObject.ObjectType == ObjectType.Array ? DataType.Array : DataType.Record),
            });
            // Sub-objects are sorted by sub-index, and null variables are dropped before the
            // children are set, so the composite's children and elements list the same variables.
            var subVariables = edsObject.Items.OrderBy(i => i.SubIndex).Select(subObject =>
            {
                var item = CreateItem(subObject, $"{edsObject.Index:X4}_{subObject.SubIndex:X2}_{subObject.ParameterName}", nodeId);
                // Record info and parent are set before Create, so a specific constructor sees the
                // complete item when it checks IsFor.
                item.RecordInfo = new RecordItemInfo((byte)subObject.SubIndex, 0, false);
                item.ParentItem = compositeItem;
                return (subObject.SubIndex, Variable: Create(item, sdoService));
            }).Where(v => v.Variable != null).ToList();
            compositeItem.SetChildren(subVariables.Select(v => (IDataItem)v.Variable.Item).ToList());
            variables.AddRange(subVariables.Select(v => v.Variable));
            // Sub-index 0 (in CiA 301, the highest sub-index supported) stays a variable of its
            // own but is not an element of the composite.
            variables.Add(new CompositeSensorVariable(compositeItem, subVariables.Where(v => v.SubIndex > 0).Select(v => v.Variable)));
        }

        // This drops the null results of plain objects whose data type Create does not handle.
        return variables.Where(v => v != null).ToList();
    }

    /// <summary>
    /// The variable of an item (its index and sub-index address the object), or null for a data
    /// type no variable is made for.
    /// </summary>
    public ISensorVariable Create(IDataItem item, ISdoService sdoService)
    {
        // A specific constructor takes precedence over the data-type mapping below.
        var specific = _specificConstructors.FirstOrDefault(c => c.IsFor(item));
        if (specific != null)
        {
            return specific.Create(item, sdoService, this);
        }

        var defaultValue = (item as DataItemBase)?.DefaultValue;
        // Abort 08000024h maps to null, so an empty object reads as no value; any other abort or
        // timeout propagates to the caller.
        byte[] Read()
        {
            try
            {
                return sdoService.ReadIndex(item.Index, item.GetSubIndex());
            }
            catch (SdoAbortException e) when (e.AbortCode == SdoAbortCode.No_data_available)
            {
                return null;
            }
        }

        void Write(byte[] data) => sdoService.WriteIndex(item.Index, item.GetSubIndex(), data);
        // Integer writes round the bit length up to whole bytes. Examples: 24 bits give 3 bytes,
        // 12 bits give 2, and 0 bits still give 1.
        var bytes = Math.Max(1, (item.BitLength + 7) / 8);
        // Booleans read true for any nonzero first byte. Signed reads are sign-extended from the
        // item's bit length, and integer writes keep only the low bytes. Floats and doubles go
        // through BitConverter, and strings are UTF-8 with trailing NULs trimmed on read. A null
        // value is written as 0 or as an empty string.
        return item.DataType switch
        {
            DataType.Boolean => new BooleanSensorVariable(item, new VariableHandler<bool?>(() => Parse(defaultValue) is { } v ? v != 0 : null,
                () => Read() is { } data ? data[0] != 0 : null, value => Write(new[] { (byte)(value == true ? 1 : 0) }))),
            DataType.Integer => new IntegerSensorVariable(item, new VariableHandler<long?>(() => Parse(defaultValue),
                () => Read() is { } data ? SignExtend(VariableDataConverter.BytesToUInteger(data), item.BitLength) : null,
                value => Write(VariableDataConverter.UIntegerToBytes(bytes, (ulong)(value ?? 0))))),
            DataType.UInteger => new UIntegerSensorVariable(item, new VariableHandler<ulong?>(() => (ulong?)Parse(defaultValue),
                () => Read() is { } data ? VariableDataConverter.BytesToUInteger(data) : null, value => Write(VariableDataConverter.UIntegerToBytes(bytes, value ?? 0)))),
            DataType.Float => new FloatSensorVariable(item, new VariableHandler<float?>(() => ParseReal(defaultValue) is { } v ? (float)v : null,
                () => Read() is { } data ? BitConverter.ToSingle(data, 0) : null, value => Write(BitConverter.GetBytes(value ?? 0)))),
            DataType.Double => new DoubleSensorVariable(item, new VariableHandler<double?>(() => ParseReal(defaultValue),
                () => Read() is { } data ? BitConverter.ToDouble(data, 0) : null, value => Write(BitConverter.GetBytes(value ?? 0)))),
            DataType.String => new StringSensorVariable(item, new VariableHandler<string>(() => defaultValue,
                () => Read() is { } data ? Encoding.UTF8.GetString(data).TrimEnd('\0') : null, value => Write(Encoding.UTF8.GetBytes(value ?? string.Empty)))),
            DataType.OctetString => new OctetStringSensorVariable(item, new VariableHandler<byte[]>(() => null, Read, Write)),
            _ => null,
        };
    }

    private static GenericDataItem CreateItem(IEdsObject edsObject, string id, int nodeId)
    {
        var item = new GenericDataItem(new IMetaData[]
        {
            new IdMetaData(id), new IndexMetaData(edsObject.Index), new NameMetaData(edsObject.ParameterName),
            new DataTypeMetaData(ToDataType(edsObject.DataType)), new BitLengthMetaData(edsObject.BitLength),
            new AccessMetaData(edsObject.Writeable ? edsObject.Readable ? Access.ReadWrite : Access.WriteOnly : Access.ReadOnly),
        });
        // A default that depends on the node ID is resolved for nodeId; otherwise the plain
        // default from the description is used.
        var defaultValue = edsObject.DefaultValueFunction?.GetValue(nodeId) ?? edsObject.DefaultValue;
        item.SetDefaultValue(EdsValues.Format(defaultValue));
        return item;
    }

    private static DataType ToDataType(CanOpenDataType dataType)
    {
        // Any CANopen type not listed here is handled as an octet string.
        return dataType switch
        {
            CanOpenDataType.Boolean => DataType.Boolean,
            CanOpenDataType.Integer8 or CanOpenDataType.Integer16 or CanOpenDataType.Integer24 or CanOpenDataType.Integer32
                or CanOpenDataType.Integer40 or CanOpenDataType.Integer48 or CanOpenDataType.Integer56 or CanOpenDataType.Integer64 => DataType.Integer,
            CanOpenDataType.Unsigned8 or CanOpenDataType.Unsigned16 or CanOpenDataType.Unsigned24 or CanOpenDataType.Unsigned32
                or CanOpenDataType.Unsigned40 or CanOpenDataType.Unsigned48 or CanOpenDataType.Unsigned56 or CanOpenDataType.Unsigned64 => DataType.UInteger,
            CanOpenDataType.Real32 => DataType.Float,
            CanOpenDataType.Real64 => DataType.Double,
            CanOpenDataType.VisibleString or CanOpenDataType.UnicodeString => DataType.String,
            _ => DataType.OctetString,
        };
    }

    /// <summary>
    /// Returns null when the text is missing or cannot be parsed.
    /// </summary>
    private static long? Parse(string text) => EdsValues.TryParseInteger(text, out var value) ? value : null;

    /// <summary>
    /// The invariant culture makes "1.5" parse the same way under any locale.
    /// </summary>
    private static double? ParseReal(string text) =>
        double.TryParse(text, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var value) ? value : null;

    /// <summary>
    /// A signed value of the given bit length, from the unsigned bits that hold it.
    /// </summary>
    public static long SignExtend(ulong raw, int bitLength)
    {
        // The clamp keeps the shift between 0 and 63, so a bit length of 0 is treated as 1.
        // Example: with 8 bits, raw 0xFF is shifted left by 56 and arithmetically back to -1,
        // while 0x7F stays 127.
        var shift = 64 - Math.Clamp(bitLength, 1, 64);
        return (long)(raw << shift) >> shift;
    }
}
