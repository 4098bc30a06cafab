/*
 * Model of one object dictionary entry at Index. It holds type, access, limits and a default value
 * as plain objects, plus sub-objects for arrays and records, and it can be frozen and cloned.
 */
using System;
using System.Collections.Generic;

namespace Ralrarex.Common.Import.CanOpen;

public interface IEdsObject : IFreezable
{
    IReadOnlyCollection<IEdsSubObject> Items { get; }
    int Index { get; }
    string ParameterName { get; set; }
    /// <summary>
    /// The .NET type is kept beside the CANopen DataType code, and each has its own setter.
    /// </summary>
    Type SystemType { get; set; }
    DataType DataType { get; set; }
    int BitLength { get; set; }
    AccessType AccessType { get; set; }
    bool Readable { get; }
    bool Writeable { get; }
    ObjectType ObjectType { get; set; }
    bool PdoMapping { get; set; }
    object LowLimit { get; set; }
    object HighLimit { get; set; }
    object DefaultValue { get; set; }
    IValueFunction DefaultValueFunction { get; set; }
    /// <summary>
    /// Effectively property bag for device description tool (it is replusive after save)
    /// </summary>
    object ParameterValue { get; set; }
    uint SubNumber { get; set; }
    ObjFlags ObjFlags { get; set; }
    /// <summary>
    /// Items has no setter and is typed read-only, so callers add sub-objects through AddItem.
    /// </summary>
    void AddItem( IEdsSubObject item );
    IEdsObject Clone();
}
