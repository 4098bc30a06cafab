using Ralrarex.Common.Import.DataItem;
using Ralrarex.Common.MetaData;

namespace Ralrarex.Common.Import.IoLink.DataItem;

/*
 * At this level, the library follows the IO-Link standard's data types.
 * Thanks to this, we can create types that match to the ones in the standard, eg: StringItem, VisibleStringT;
 * and specify, eg VisibleStringT as a string item. By doing so, the creation
 * of the list becomes possible.
 * 
*/


public interface IDataItem
{
    /// <summary>
    /// DataType here is the one from the shared data item namespace.
    /// </summary>
    DataType DataType { get; set; }
    string Name { get; set; }
    /// <summary>
    /// Component attribute of Iodd's VariableReference.
    /// </summary>
    string Id { get; set; }
    /// <summary>
    /// Index is the device parameter index; sub-items tell their position through record item info.
    /// </summary>
    int Index { get; set; }
    int BitLength { get; }
    string Description { get; set; }
    Access AccessRights { get; }
    bool IsReadable { get; }
    bool IsWritable { get; }
    /// <summary>
    /// RecordItems don't have subindices, so, when area of concern are iterated (ie. calculating the
    /// size of Device Variables in ZENNETRA Driver), these items shouldn't be taken into account.
    /// </summary>
    bool IsRecordItem { get; }
    /// <summary>
    /// Range supplies the valid bounds of this item.
    /// </summary>
    Range Range { get; }
    /// <summary>
    /// ParentItem is set for items held inside another item.
    /// </summary>
    IDataItem ParentItem { get; set; }
    /// <summary>
    /// The metadata type chooses which value is looked up and its result type.
    /// </summary>
    TValue GetValue<TMetaData, TValue>() where TMetaData : IMetaData<TValue>;
}
