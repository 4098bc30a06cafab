/*
 * A placeholder document view model whose display name is an empty string.
 */
using Ralrarex.Common.PluginInterfaces;

namespace Ralrarex.Visuals.UserControls.ViewModels
{
    public class EmptyDocViewModel : DocViewModelBase
    {
        public EmptyDocViewModel()
        {
            DisplayName = string.Empty;
        }
    }
}
