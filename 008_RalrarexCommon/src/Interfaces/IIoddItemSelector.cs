/*
 * Single-method contract that receives an IHaveDataItem entry through SetItem.
 */
namespace Ralrarex.Common.Interfaces
{
    public interface IIoddItemSelector
    {
        void SetItem(IHaveDataItem entry);
    }
}
