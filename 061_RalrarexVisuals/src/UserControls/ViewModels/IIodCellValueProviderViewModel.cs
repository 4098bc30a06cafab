/*
 * Returns the value of a grid cell for a given data item.
 */
using Ralrarex.Common.Import.IoLink.DataItem;

namespace Ralrarex.Visuals.UserControls.ViewModels
{
    public interface IIodCellValueProviderViewModel
    {
        object GetCellValue(DataItemBase ioddDataItem);
    }
}
