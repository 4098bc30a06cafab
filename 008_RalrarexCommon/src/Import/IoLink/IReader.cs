using Ralrarex.Common.Import.IoLink.DataItem;

namespace Ralrarex.Common.Import.IoLink;

/// <summary>
/// Generic read of a data item as a chosen IValue type.
/// </summary>
public interface IReader
{
    T Read<T>( DataItemBase dataItem ) where T : IValue;
}
