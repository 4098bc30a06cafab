using Ralrarex.Common.Import.IoLink.DataItem;

namespace Ralrarex.Common.Import.IoLink;

/// <summary>
/// Reads and writes the values of data items, typed per item kind or as plain objects.
/// </summary>
public interface IDataItemAccessor : IDataItemReader, IDataItemWriter
{
    object? Read(DataItemBase dataItem);
    void Write(DataItemBase dataItem, object value);
}
