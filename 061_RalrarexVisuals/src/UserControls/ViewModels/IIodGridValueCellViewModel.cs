/*
 * A grid cell view model bound to one data item.
 */
using Ralrarex.Common.Import.IoLink.DataItem;

namespace Ralrarex.Visuals.UserControls.ViewModels
{
    public interface IIodGridValueCellViewModel
    {
        DataItemBase DataItem { get; }
    }
}
