/*
 * Reports a parameter as read-only unless its value editor is a ValueEditorViewModel or a subclass
 * of it; a null editor also counts as read-only.
 */
using Ralrarex.Visuals.UserControls.DeviceTable.Common;
using Ralrarex.Visuals.UserControls.DeviceTable.Common.Editors;
using Ralrarex.Visuals.UserControls.DeviceTable.Common.ViewModels;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Utils
{
    public static class IIoddParameterViewModelExtensions
    {
        public static bool HasReadOnlyValueEditor(this IParameterViewModel ioddParameterViewModel)
        {
            return !(((IHaveValueEditor)ioddParameterViewModel).ValueEditor is ValueEditorViewModel); // Is not settable value editor
        }
    }
}
