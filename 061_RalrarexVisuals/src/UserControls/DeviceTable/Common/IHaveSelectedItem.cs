/*
 * Exposes the currently selected item view model, which can be read and set.
 */
using Ralrarex.Visuals.UserControls.DeviceTable.Common.ViewModels;

namespace Ralrarex.Visuals.UserControls.DeviceTable.Common
{
    public interface IHaveSelectedItem
    {
        public IItemViewModel SelectedItem { get; set; }
    }
}
