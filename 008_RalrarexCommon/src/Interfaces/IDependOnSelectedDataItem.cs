/*
 * Receives an entry that holds a data item, passed in through SetItem.
 */
namespace Ralrarex.Common.Interfaces
{
    public interface IDependOnSelectedDataItem
    {
        void SetItem(IHaveDataItem entry);
    }
}
