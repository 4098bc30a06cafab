/*
 * Typed BindingProxy for IoddNodeItemViewModel, adding no members.
 */
using Ralrarex.Visuals.UserControls.IoLink.ViewModels;
using Ralrarex.Visuals.Utils;

namespace Ralrarex.Visuals.UserControls.IoLink.Views
{
    public class IoddNodeItemViewModelBindingProxy : BindingProxy<IoddNodeItemViewModel>
    {
    }
}
