/*
 * Models one object of the object dictionary together with its sub-objects. Every value sits
 * behind a Freezable setter, Freeze also freezes every item, and AddItem refuses to add to a
 * frozen object. Setting DataType fills in the .NET type and bit length from the table below.
 * Clone builds an unfrozen copy with CopyTo and copies each item for the new parent, which lets a
 * frozen description be used as the base of a changed one.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ralrarex.Common.Import.CanOpen;

/// <summary>
/// An object of a description's object dictionary (CiA 306): a variable, or an array or record whose
/// sub-objects are its items. Setting the data type sets the .NET type and the bit length it takes.
/// </summary>
public class EdsObject : Freezable, IEdsObject
{
    /// <summary>
    /// Gives each listed data type the .NET type of its values and its size in bits. The 24-, 40-,
    /// 48- and 56-bit integers use the next larger .NET type, strings, octet strings and domains
    /// have length 0, and both time types are 48-bit byte arrays.
    /// </summary>
    private static readonly Dictionary<DataType, (Type Type, int BitLength)> Types = new()
    {
        [DataType.Boolean] = (typeof(bool), 1),
        [DataType.Integer8] = (typeof(sbyte), 8),
        [DataType.Integer16] = (typeof(short), 16),
        [DataType.Integer24] = (typeof(int), 24),
        [DataType.Integer32] = (typeof(int), 32),
        [DataType.Integer40] = (typeof(long), 40),
        [DataType.Integer48] = (typeof(long), 48),
        [DataType.Integer56] = (typeof(long), 56),
        [DataType.Integer64] = (typeof(long), 64),
        [DataType.Unsigned8] = (typeof(byte), 8),
        [DataType.Unsigned16] = (typeof(ushort), 16),
        [DataType.Unsigned24] = (typeof(uint), 24),
        [DataType.Unsigned32] = (typeof(uint), 32),
        [DataType.Unsigned40] = (typeof(ulong), 40),
        [DataType.Unsigned48] = (typeof(ulong), 48),
        [DataType.Unsigned56] = (typeof(ulong), 56),
        [DataType.Unsigned64] = (typeof(ulong), 64),
        [DataType.Real32] = (typeof(float), 32),
        [DataType.Real64] = (typeof(double), 64),
        [DataType.VisibleString] = (typeof(string), 0),
        [DataType.UnicodeString] = (typeof(string), 0),
        [DataType.OctetString] = (typeof(byte[]), 0),
        [DataType.Domain] = (typeof(byte[]), 0),
        [DataType.TimeOfDay] = (typeof(byte[]), 48),
        [DataType.TimeDifference] = (typeof(byte[]), 48),
    };

    /// <summary>
    /// Sub-objects are kept here and exposed read-only through Items, so AddItem is the only way to
    /// add one.
    /// </summary>
    private readonly List<IEdsSubObject> _items = new();
    private string _parameterName;
    private Type _systemType;
    private DataType _dataType;
    private int _bitLength;
    private AccessType _accessType;
    private ObjectType _objectType;
    private bool _pdoMapping;
    private object _lowLimit;
    private object _highLimit;
    private object _defaultValue;
    private IValueFunction _defaultValueFunction;
    private object _parameterValue;
    private uint _subNumber;
    private ObjFlags _objFlags;

    public EdsObject(int index)
    {
        Index = index;
    }

    public IReadOnlyCollection<IEdsSubObject> Items => _items;
    /// <summary>
    /// Get-only, so the index is fixed by the constructor.
    /// </summary>
    public virtual int Index { get; }
    public string ParameterName { get => _parameterName; set => Set(ref _parameterName, value); }
    public Type SystemType { get => _systemType; set => Set(ref _systemType, value); }

    public DataType DataType
    {
        get => _dataType;
        set
        {
            // The table's values are written straight to the fields, so Unsigned24 gives uint and
            // 24 bits. A data type absent from the table leaves SystemType and BitLength as they
            // were.
            Set(ref _dataType, value);
            if (Types.TryGetValue(value, out var type))
            {
                (_systemType, _bitLength) = type;
            }
        }
    }

    /// <summary>
    /// Setting this after DataType overrides the table's length, and setting DataType again resets
    /// it.
    /// </summary>
    public int BitLength { get => _bitLength; set => Set(ref _bitLength, value); }
    public AccessType AccessType { get => _accessType; set => Set(ref _accessType, value); }

    /// <summary>
    /// Constant counts as readable only and WriteOnly as writable only, while ReadWrite and the two
    /// process read-write types count as both; any other access type is neither.
    /// </summary>
    public bool Readable => AccessType is AccessType.ReadOnly or AccessType.Constant or AccessType.ReadWrite
        or AccessType.ReadWriteOnProcessInput or AccessType.ReadWriteOnProcessOutput;

    public bool Writeable => AccessType is AccessType.WriteOnly or AccessType.ReadWrite
        or AccessType.ReadWriteOnProcessInput or AccessType.ReadWriteOnProcessOutput;

    public ObjectType ObjectType { get => _objectType; set => Set(ref _objectType, value); }
    public bool PdoMapping { get => _pdoMapping; set => Set(ref _pdoMapping, value); }
    public object LowLimit { get => _lowLimit; set => Set(ref _lowLimit, value); }
    public object HighLimit { get => _highLimit; set => Set(ref _highLimit, value); }
    public object DefaultValue { get => _defaultValue; set => Set(ref _defaultValue, value); }
    public IValueFunction DefaultValueFunction { get => _defaultValueFunction; set => Set(ref _defaultValueFunction, value); }
    public object ParameterValue { get => _parameterValue; set => Set(ref _parameterValue, value); }
    public uint SubNumber { get => _subNumber; set => Set(ref _subNumber, value); }
    public ObjFlags ObjFlags { get => _objFlags; set => Set(ref _objFlags, value); }

    public void AddItem(IEdsSubObject item)
    {
        // The check is made here because the item list is not changed through Set.
        if (IsFrozen)
        {
            throw new InvalidOperationException($"{GetType().Name} is frozen; change a clone of it.");
        }

        _items.Add(item);
    }

    public override void Freeze()
    {
        // Each item is frozen after the object itself.
        base.Freeze();
        foreach (var item in _items)
        {
            item.Freeze();
        }
    }

    /// <summary>
    /// An unfrozen copy with copies of its sub-objects.
    /// </summary>
    public virtual IEdsObject Clone()
    {
        // The copy is a plain EdsObject even when this is a subclass, and every item must be an
        // EdsSubObject for the cast below.
        var clone = new EdsObject(Index);
        CopyTo(clone);
        foreach (var item in _items.Cast<EdsSubObject>())
        {
            // The clone is still unfrozen, so AddItem accepts the copies, and CloneFor gets the
            // new object as their parent.
            clone.AddItem(item.CloneFor(clone));
        }

        return clone;
    }

    protected void CopyTo(EdsObject target)
    {
        // Fields are copied directly, so Set is not run on the target. Object values such as
        // limits and defaults are shared by reference, and items are left to Clone.
        target._parameterName = _parameterName;
        target._systemType = _systemType;
        target._dataType = _dataType;
        target._bitLength = _bitLength;
        target._accessType = _accessType;
        target._objectType = _objectType;
        target._pdoMapping = _pdoMapping;
        target._lowLimit = _lowLimit;
        target._highLimit = _highLimit;
        target._defaultValue = _defaultValue;
        target._defaultValueFunction = _defaultValueFunction;
        target._parameterValue = _parameterValue;
        target._subNumber = _subNumber;
        target._objFlags = _objFlags;
    }
}
