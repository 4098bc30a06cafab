/*
 * Closes BindingProxy over ItemTreeTabViewModel, giving a non-generic type that markup can
 * declare.
 */
using Ralrarex.Visuals.UserControls.DeviceTable.Common.ViewModels;
using Ralrarex.Visuals.Utils;

namespace Ralrarex.Visuals.UserControls.DeviceTable.Common.Views
{
    public class ItemTreeTabViewModelBindingProxy : BindingProxy<ItemTreeTabViewModel>
    {
    }
}
