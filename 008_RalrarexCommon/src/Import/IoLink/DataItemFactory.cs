/*
 * Turns parsed IODD definitions (datatypes, variables, standard variables, process data and
 * events) into DataItemBase trees and EventDescription objects. AddDataType registers each named
 * datatype as a Lazy entry, so a datatype is built only when it is first read. A reference to a
 * datatype is looked up in the standard values first and then in those lazy entries. The variable
 * builders add names and descriptions from the text table, plus index and access rights, and push
 * them down to record and array children. Numeric and boolean types collect value and range
 * sub-items through AddSubItem before their range is built. DataTypeCollection is a small map that
 * keys items by their Id.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using Ralrarex.Common.Import.IoLink.DataItem;
using Ralrarex.Common.Import.IoLink.Definitions;
using Ralrarex.Common.Import.IoLink.Loader.V1_1_3;
using Ralrarex.Common.Import.IoLink.Reference;
using Ralrarex.Common.Types;
using Ralrarex.Common.Utils;
using Caliburn.Micro;
using Ralrarex.Common.Logging;
using Ralrarex.Common.Import.DataItem;
using Access = Ralrarex.Common.Import.DataItem.Access;
using IODDStandardVariableT = Ralrarex.Common.Import.Iodd.Loader.V1_1_0.IODDStandardVariableT;

namespace Ralrarex.Common.Import.IoLink
{
    public class DataItemFactory
    {
        /// <summary>
        /// One logger shared by every factory instance; a lookup that fails is logged at debug
        /// level and produces an UnknownItem instead of an exception.
        /// </summary>
        private static readonly ILogger Logger = Ralrarex.Common.Logging.Logger.Create("DataItemFactory");

        /// <summary>
        /// Named datatypes keyed by datatype id, each wrapped in a Lazy so it is built on first
        /// access. A reference can therefore be resolved even if its target was added after the
        /// referring type, as long as the target is added before the first Value read.
        /// </summary>
        private readonly LazyDataTypeCollection _dataTypeCollection = new LazyDataTypeCollection();
        /// <summary>
        /// Consulted before _dataTypeCollection when a datatype reference is resolved, so a
        /// standard definition with the same id wins over a local one.
        /// </summary>
        private readonly IIoddStandardValues _standardValues;
        /// <summary>
        /// Resolves textId values into display strings for names, descriptions and value labels.
        /// </summary>
        private readonly TextRefTable _stringTable;

        public DataItemFactory(TextRefTable stringTable, IIoddStandardValues standardValues)
        {
            _stringTable = stringTable;
            _standardValues = standardValues;
        }

        public void AddDataType(DatatypeT datatype)
        {
            // Only the factory delegate is stored here; CreateDataItem runs when the Lazy's Value
            // is first read, and the Lazy caches that result for every later lookup of the same
            // id.
            _dataTypeCollection.Add(datatype.id, new Lazy<DataItemBase>(() => CreateDataItem(datatype.id, datatype)));
        }

        /// <summary>
        /// Dispatches on the runtime type: an inline DatatypeT is built directly, and a
        /// DatatypeRefT is resolved by id. Anything else, including null, becomes an UnknownItem.
        /// In the code shown, the result is never null.
        /// </summary>
        public DataItemBase CreateDataItem(string id, object dataType)
        {
            if (dataType is DatatypeT datatype)
            {
                return CreateDataItemByType(id, datatype);
            }

            if (dataType is DatatypeRefT datatypeRef)
            {
                DataItemBase dataTypeItem = _standardValues.GetItemFromDataTypes(id, datatypeRef.datatypeId);
                if (dataTypeItem != null)
                {
                    return dataTypeItem;
                }

                // The Lazy holds a single instance per datatype id. The result is therefore passed
                // through CloneDeep with the caller's id instead of being returned as is, so every
                // reference gets its own id.
                dataTypeItem = _dataTypeCollection.Get(datatypeRef.datatypeId).Value;
                if (dataTypeItem != null)
                {
                    return dataTypeItem.CloneDeep(id);
                }

                Logger.Debug($"Couldn't find data type with id \"{datatypeRef.datatypeId}\"");
                // The item is named after the reference object's ToString, not the missing
                // datatype id, which appears only in the debug log above.
                return new UnknownItem(id, dataType.ToString());
            }

            Logger.Debug($"Unknown IODD DataItem Type \"{dataType?.GetType().Name ?? "null"}\"");
            return new UnknownItem(id, dataType?.ToString());
        }

        /// <summary>
        /// Builds the item, then sets its description, name and default value. Only CreateRecord
        /// calls this, passing null as the default value for each record member.
        /// </summary>
        public DataItemBase CreateDataItem(string id, TextRefT name, TextRefT description, string defaultValue, object dataType)
        {
            DataItemBase dataItem = CreateDataItem(id, description, dataType);
            if (dataItem != null)
            {
                dataItem.Name = _stringTable.GetString(name?.textId);
                dataItem.DefaultValue = defaultValue;
            }
            return dataItem;
        }

        /// <summary>
        /// The condition is copied into a new Condition object. When condition is null, the
        /// Condition property is left unset.
        /// </summary>
        public DataItemBase CreateProcessVariableItem(ProcessDataItemT xVariable, ConditionT condition)
        {
            var processVariable = CreateDataItem(xVariable.id, xVariable.Item);
            processVariable.Name = _stringTable.GetString(xVariable.Name?.textId);
            if (condition != null)
            {
                processVariable.Condition = new Condition
                {
                    Variable = condition.variableId,
                    SubIndex = condition.subindex,
                    Value = condition.value
                };
            }

            return processVariable;
        }

        /// <summary>
        /// Order matters here. The variable's own access rights are set before the loops below,
        /// because record and array children with Unknown rights inherit them from the variable.
        /// </summary>
        public DataItemBase CreateVariableItem(VariableCollectionTVariable variableType)
        {
            DataItemBase variable = CreateDataItem(variableType.id, variableType.Item);
            variable.Name = _stringTable.GetString(variableType.Name?.textId);
            variable.Description = _stringTable.GetString(variableType.Description?.textId);
            variable.DefaultValue = variableType.defaultValue;
            variable.Index = variableType.index;

            // Children take the parent's index so that each sub-item can be addressed through the
            // variable's index.
            variable.GetChildren().Apply(c => c.Index = variable.Index);

            variable.ModifiesOtherVariables = variableType.modifiesOtherVariables;
            variable.Dynamic = variableType.dynamic;
            // A variable always counts as specified, so any accessRights value other than ro, wo
            // or rw is the only way it ends up Unknown.
            variable.AccessRights = AccessRightsConverter(true, variableType.accessRights);
            if (variable is RecordItem recordItem)
            {
                foreach (IDataItem sub in recordItem.Items)
                {
                    if (sub.AccessRights == Access.Unknown)
                    {
                        // Only members without their own restriction inherit the record's rights,
                        // so a restriction set in CreateRecord is kept.
                        sub.SetAccessRights(recordItem.AccessRights);
                    }
                }

                if (variableType.RecordItemInfo != null)
                {
                    // Each RecordItemInfo entry is matched to a member by subindex. Entries with
                    // no matching member are skipped without logging.
                    foreach (RecordItemInfoT infoT in variableType.RecordItemInfo)
                    {
                        IDataItem recordSub =
                            recordItem.Items.FirstOrDefault(i => i.GetSubIndex() == infoT.subindex);
                        if (recordSub != null)
                        {
                            recordSub.SetModifiesOtherVariables(infoT.modifiesOtherVariables);
                            recordSub.SetDefaultValue(infoT.defaultValue);
                            if (recordSub is DataItemBase recordSubItem)
                            {
                                if (recordSubItem.RecordInfo is RecordItemInfo info)
                                {
                                    // Keeps the RecordInfo copy in step with the value just
                                    // applied to the member, so both report the same
                                    // ModifiesOtherVariables.
                                    info.ModifiesOtherVariables = recordSubItem.ModifiesOtherVariables;
                                }
                            }
                        }
                    }
                }
            }

            if (variable is ArrayItem array)
            {
                foreach (IDataItem arraySub in array.Items)
                {
                    arraySub.SetDefaultValue(array.DefaultValue);
                    // Prefixes each element's name with the array's name. For example, an array
                    // named "Temp" with element "[2]" gives "Temp [2]". Every element also
                    // receives the array's default value.
                    arraySub.Name = array.Name + " " + arraySub.Name;
                    if (arraySub.AccessRights == Access.Unknown)
                    {
                        arraySub.SetAccessRights(array.AccessRights);
                    }
                }
            }

            return variable;
        }

        /// <summary>
        /// Same steps as CreateVariableItem without default value propagation or record and array
        /// fix-ups. Children only receive the index.
        /// </summary>
        public DataItemBase CreateStdVariableItem(IODDStandardVariableT stdVariable)
        {
            var variable = CreateDataItem(stdVariable.id, stdVariable.Item);
            variable.Name = _stringTable.GetString(stdVariable.Name?.textId);
            variable.Description = _stringTable.GetString(stdVariable.Description?.textId);
            variable.Index = stdVariable.index;
            variable.GetChildren().Apply(c => c.Index = variable.Index);
            variable.AccessRights = AccessRightsConverter(true, stdVariable.accessRights);
            variable.ModifiesOtherVariables = stdVariable.modifiesOtherVariables;
            return variable;
        }

        /// <summary>
        /// Returns true when subItem was taken as a value label or range, and false after logging
        /// otherwise. The Create* callers ignore the result, so an unrecognised sub-item is simply
        /// dropped.
        /// </summary>
        public bool AddSubItem(DataItemBase dataItem, object subItem)
        {
            if (subItem is UIntegerValueT uInteger)
            {
                var item = new UIntegerValueItem(uInteger.value, _stringTable.GetString(uInteger.Name?.textId));
                dataItem.ValueItems.AddIfNotNull(item);
                return true;
            }

            if (subItem is IntegerValueT integer)
            {
                var item = new IntegerValueItem(integer.value, _stringTable.GetString(integer.Name?.textId));
                dataItem.ValueItems.AddIfNotNull(item);
                return true;
            }

            if (subItem is Float32ValueT float32)
            {
                var item = new FloatValueItem(float32.value, _stringTable.GetString(float32.Name?.textId));
                dataItem.ValueItems.AddIfNotNull(item);
                return true;
            }

            if (subItem is BooleanValueT boolean)
            {
                // The label includes the value, for example name "On" with value true gives "On
                // (True) ", trailing space included. The standard-value path below uses the bare
                // name instead.
                var content = $"{_stringTable.GetString(boolean.Name?.textId)} ({boolean.value}) ";
                var item = new BoolValueItem(boolean.value, content);
                dataItem.ValueItems.AddIfNotNull(item);
                return true;
            }

            // A standard single value carries its value as text, so it is parsed according to the
            // kind of item it is attached to. If no case matches or parsing fails, control falls
            // through to the range checks and then to the unknown-sub-item log.
            if (subItem is StdDataItemRefTSingleValue standardValue)
            {
                if (dataItem is IntegerItem && long.TryParse(standardValue.value, out long iValue))
                {
                    var item = new IntegerValueItem(iValue, _stringTable.GetString(standardValue.Name?.textId));
                    dataItem.ValueItems.AddIfNotNull(item);
                    return true;
                }

                if (dataItem is UIntegerItem && ulong.TryParse(standardValue.value, out ulong uValue))
                {
                    var item = new UIntegerValueItem(uValue, _stringTable.GetString(standardValue.Name?.textId));
                    dataItem.ValueItems.AddIfNotNull(item);
                    return true;
                }

                if (dataItem is BooleanItem && bool.TryParse(standardValue.value, out bool bValue))
                {
                    var item = new BoolValueItem(bValue, _stringTable.GetString(standardValue.Name?.textId));
                    dataItem.ValueItems.AddIfNotNull(item);
                    return true;
                }

                // Invariant culture with thousands separators allowed, so "1,234.5" parses as
                // 1234.5 regardless of the machine's locale.
                if (dataItem is FloatItem && float.TryParse(standardValue.value, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out float fValue))
                {
                    var item = new FloatValueItem(fValue, _stringTable.GetString(standardValue.Name?.textId));
                    dataItem.ValueItems.AddIfNotNull(item);
                    return true;
                }
            }

            // Ranges are accepted only on numeric items; a range attached to a boolean or another
            // item type is logged as unknown and returns false.
            if (dataItem is NumericalItemBase numericalItem)
            {
                if (subItem is UIntegerValueRangeT uRange)
                {
                    numericalItem.Ranges.Add(
                        new UIntegerValueRange(
                            _stringTable.GetString(uRange.Name?.textId),
                            uRange.lowerValue,
                            uRange.upperValue)
                    );
                    return true;
                }

                if (subItem is IntegerValueRangeT iRange)
                {
                    numericalItem.Ranges.Add(
                        new IntegerValueRange(
                            _stringTable.GetString(iRange.Name?.textId),
                            iRange.lowerValue,
                            iRange.upperValue)
                    );
                    return true;
                }

                if (subItem is Float32ValueRangeT fRange)
                {
                    numericalItem.Ranges.Add(
                        new FloatValueRange(
                            _stringTable.GetString(fRange.Name?.textId),
                            fRange.lowerValue,
                            fRange.upperValue)
                    );
                    return true;
                }
            }

            Logger.Debug($"Unknown sub item type \"{subItem?.GetType().Name ?? "null"}\" for IODD DataItem \"{dataItem.Id}\"");

            return false;
        }

        public EventDescription CreateEventDescription(EventDescT eventDesc)
        {
            // An event type outside Notification, Warning and Error throws
            // ArgumentOutOfRangeException from MapType, and that exception propagates to the
            // caller of CreateEventDescription.
            EventSeverity severity = MapType(eventDesc.type);
            string text = _stringTable.GetString(eventDesc.Name?.textId);
            string description = _stringTable.GetString(eventDesc.Description?.textId);
            return new EventDescription(eventDesc.code, severity, text, description);
        }

        private EventSeverity MapType(EventDescTType eventDescType)
        {
            switch (eventDescType)
            {
                case EventDescTType.Notification:
                    return EventSeverity.Notification;
                case EventDescTType.Warning:
                    return EventSeverity.Warning;
                case EventDescTType.Error:
                    return EventSeverity.Error;
                default:
                    throw new ArgumentOutOfRangeException(nameof(eventDescType), eventDescType, null);
            }
        }

        private DataItemBase CreateDataItemByType(string id, DatatypeT dataType)
        {
            // The order of the cases decides which one handles each datatype object. Any type not
            // listed is logged and becomes an UnknownItem, matching the fallback in
            // CreateDataItem.
            switch (dataType)
            {
                case ArrayT array:
                    return CreateArray(id, array);
                case RecordT record:
                    return CreateRecord(id, record);
                case BooleanT boolean:
                    return CreateBoolean(id, boolean);
                case Float32T float32T:
                    return CreateFloat(id, float32T);
                case IntegerT integer:
                    return CreateInteger(id, integer);
                case UIntegerT uinteger:
                    return CreateUInteger(id, uinteger);
                case OctetStringT octetString:
                    return CreateOctetString(id, octetString);
                case StringT stringT:
                    return CreateString(id, stringT);
                case TimeSpanT _:
                    return CreateTimeSpan(id);
                case TimeT _:
                    return CreateTime(id);
                case ProcessDataInUnionT pdUnion:
                    return CreateProcessDataItem(id, pdUnion);
                case ProcessDataOutUnionT pdOut:
                    return CreateProcessDataItem(id, pdOut);
                default:
                    Logger.Debug($"Unknown IODD DataItem Type \"{dataType?.GetType().Name ?? "null"}\"");
                    return new UnknownItem(id, dataType?.ToString());
            }
        }

        private DataItemBase CreateArray(string id, ArrayT arrayT)
        {
            // This one id gets the DetailedDeviceStatusItem subclass; every other array id gets a
            // plain ArrayItem.
            ArrayItem arrayItem = id == "V_DetailedDeviceStatus" ? new DetailedDeviceStatusItem(id, arrayT) : new ArrayItem(id, arrayT);

            byte count = arrayT.count;
            int bitLength = GetBitLength(arrayT);
            // Elements are laid out from the highest bit down. For count 3 and bitLength 8, the
            // total is 24, and elements 1, 2 and 3 get offsets 16, 8 and 0. If GetBitLength fails
            // and returns 0, every element gets offset 0.
            int totalBitLength = count * bitLength;
            for (int c = 1; c <= count; c++)
            {
                // Every element is built from the same element datatype. An element referenced by
                // DatatypeRefT is resolved through CreateDataItem on each pass, so each element
                // gets its own clone.
                var itemT = arrayT.Item;
                // Element ids are the array id plus "_SubIndex" plus a 1-based counter, for
                // example "A_SubIndex1". Names are only the bracketed subindex until
                // CreateVariableItem prefixes them.
                var subIndex = arrayItem.Id + "_SubIndex" + c;
                var subItem = CreateDataItem(subIndex, itemT);

                if (subItem != null)
                {
                    subItem.RecordInfo = new RecordItemInfo((byte)c, (ushort)(totalBitLength - bitLength * c), false);
                    subItem.ParentItem = arrayItem;
                    subItem.Name = $"[{subItem.RecordInfo.SubIndex}]";
                    arrayItem.AddItem(subItem);
                }
            }

            return arrayItem;
        }

        private DataItemBase CreateUInteger(string id, UIntegerT uIntegerT)
        {
            var itemData = new UIntegerItem(id, uIntegerT);
            foreach (var item in uIntegerT.Items.SaveIterate())
            {
                AddSubItem(itemData, item);
            }

            // The range is built after the loop so RangeBuilder sees every value label and range
            // that AddSubItem added.
            itemData.SetRange(RangeBuilder.Create(itemData));
            return itemData;
        }

        private DataItemBase CreateInteger(string id, IntegerT integerT)
        {
            var itemData = new IntegerItem(id, integerT);

            foreach (var item in integerT.Items.SaveIterate())
            {
                AddSubItem(itemData, item);
            }
            itemData.SetRange(RangeBuilder.Create(itemData));
            return itemData;
        }

        private DataItemBase CreateFloat(string id, Float32T float32T)
        {
            var itemData = new FloatItem(id, float32T);
            foreach (var item in float32T.Items.SaveIterate())
            {
                AddSubItem(itemData, item);
            }

            itemData.SetRange(RangeBuilder.Create(itemData));
            return itemData;
        }

        private DataItemBase CreateBoolean(string id, BooleanT booleanT)
        {
            // No range is built for booleans, and the BooleanT is used only for its single values.
            var itemData = new BooleanItem(id);
            foreach (var item in booleanT.SingleValue.SaveIterate())
            {
                AddSubItem(itemData, item);
            }
            return itemData;
        }

        private DataItemBase CreateRecord(string id, RecordT recordT)
        {
            var record = new RecordItem(id, recordT);
            foreach (var subRecord in recordT.RecordItem.SaveIterate())
            {
                // Member ids follow the record id plus the declared subindex, for example subindex
                // 3 of "R" gives "R_SubIndex3". Unlike arrays, the subindex comes from the
                // definition rather than a counter.
                var subIndex = record.Id + "_SubIndex" + subRecord.subindex;
                var recordDataItem = CreateDataItem(subIndex, subRecord.Name, subRecord.Description, null, subRecord.Item);

                if (recordDataItem != null)
                {
                    recordDataItem.RecordInfo = new RecordItemInfo(subRecord.subindex, subRecord.bitOffset, false);
                    // Members without a declared restriction get Unknown here. CreateVariableItem
                    // later replaces Unknown with the record's own rights.
                    recordDataItem.AccessRights = AccessRightsConverter(subRecord.accessRightRestrictionSpecified, subRecord.accessRightRestriction);
                    recordDataItem.ParentItem = record;
                    record.AddItem(recordDataItem);
                }
            }

            return record;
        }

        private DataItemBase CreateDataItem(string id, TextRefT description, object xItem)
        {
            var dataItem = CreateDataItem(id, xItem);
            if (dataItem != null)
            {
                dataItem.Description = _stringTable.GetString(description?.textId);
            }
            return dataItem;
        }

        /// <summary>
        /// Maps IODD access rights to Access. Unknown is returned both when nothing was specified
        /// and for any value other than ro, wo or rw.
        /// </summary>
        private Access AccessRightsConverter(bool isSpecified, AccessRightsT accessRights)
        {
            if (!isSpecified)
            {
                return Access.Unknown;
            }
            if (accessRights == AccessRightsT.ro)
            {
                return Access.ReadOnly;
            }
            else if (accessRights == AccessRightsT.wo)
            {
                return Access.WriteOnly;
            }
            else if (accessRights == AccessRightsT.rw)
            {
                return Access.ReadWrite;
            }
            else
            {
                return Access.Unknown;
            }
        }

        private int GetBitLength(ArrayT arrayT)
        {
            // Any exception in this block, including the ArgumentException thrown for an unlisted
            // element type, is logged as a warning and turns into a bit length of 0. CreateArray
            // then places every element at offset 0.
            try
            {
                var item = arrayT.Item;
                switch (item)
                {
                    case BooleanT _:
                        return 1;
                    case UIntegerT uIntegerT:
                        return uIntegerT.bitLength;
                    case IntegerT integerT:
                        return integerT.bitLength;
                    case Float32T _:
                        return 32;
                    case OctetStringT octetStringT:
                        // A fixed length of 0 is treated as one octet. For example, fixedLength 4
                        // gives 32 bits.
                        return octetStringT.fixedLength == 0 ? 8 : octetStringT.fixedLength * 8;
                    case StringT _:
                        // Strings are counted as 8 bits per element whatever their declared
                        // length.
                        return 8;
                    case DatatypeRefT dataTypeRef:
                        return GetBitLength(dataTypeRef);
                    default:
                        throw new ArgumentException($"No handler for type {arrayT.Item.GetType()}");
                }
            }
            catch (Exception e)
            {
                Logger.Warning(e, $"Cannot resolve bitlength for array: " + arrayT.id);
            }

            return 0;
        }

        private int GetBitLength(DatatypeRefT dataTypeRef)
        {
            // Reading Value forces the referenced datatype to be built if it has not been already.
            // Any failure here is caught by the caller's catch.
            return _dataTypeCollection.Get(dataTypeRef.datatypeId).Value.BitLength;
        }

        private static DataItemBase CreateProcessDataItem(string id, ProcessDataInUnionT processDataInUnionT)
        {
            return new ProcessDataInUnionItem(id, processDataInUnionT);
        }

        private static DataItemBase CreateProcessDataItem(string id, ProcessDataOutUnionT processDataOutUnionT)
        {
            return new ProcessDataOutUnionItem(id, processDataOutUnionT);
        }

        private static DataItemBase CreateString(string id, StringT stringT)
        {
            return new StringItem(id, stringT);
        }

        private static DataItemBase CreateOctetString(string id, OctetStringT octetStringT)
        {
            return new OctetStringItem(id, octetStringT);
        }

        private static DataItemBase CreateTimeSpan(string id)
        {
            return new TimeSpanItem(id);
        }

        private static DataItemBase CreateTime(string id)
        {
            return new TimeItem(id);
        }
    }


    public class DataTypeCollection : OrderedValueMap<object, DataItemBase>
    {
        /// <summary>
        /// Null items are ignored; otherwise the item is stored under its own Id.
        /// </summary>
        public void Add(DataItemBase dataTypeItem)
        {
            if (dataTypeItem != null)
            {
                Add(dataTypeItem.Id, dataTypeItem);
            }
        }
    }
}
