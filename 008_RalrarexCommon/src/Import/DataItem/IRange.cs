/*
 * Checks whether a value lies within an item's allowed range.
 */
namespace Ralrarex.Common.Import.DataItem;

public interface IRange
{
    bool IsValid( object value );
}
