/*
 * Generic write of an IValue-typed value into a data item.
 */
using Ralrarex.Common.Import.IoLink.DataItem;

namespace Ralrarex.Common.Import.IoLink;

public interface IWriter
{
    void Write<T>( DataItemBase dataItem, T value ) where T : IValue;
}
