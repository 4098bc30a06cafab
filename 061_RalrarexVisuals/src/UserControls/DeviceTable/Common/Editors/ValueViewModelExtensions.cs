/*
 * Produces clipboard text from a view model's displayed value. For numeric view models,
 * CultureUtils.ThinSpace characters are removed; other view models are copied as shown.
 */
using Ralrarex.Common.Utils;

namespace Ralrarex.Visuals.UserControls.DeviceTable.Common.Editors;

public static class ValueViewModelExtensions
{
    public static string FormatValueForClipboard(this ValueViewModel viewModel)
    {
        // A null view model or empty text gives an empty string.
        if (string.IsNullOrEmpty(viewModel?.DisplayedValue))
        {
            return string.Empty;
        }

        // Only these six numeric view model types are stripped. For example, a shown "1",
        // ThinSpace, "000" is copied as "1000".
        return viewModel
            is FloatItemViewModel
                or FloatReadonlyItemViewModel
                or IntegerItemViewModel
                or IntegerReadonlyItemViewModel
                or UIntegerItemViewModel
                or UIntegerReadonlyItemViewModel
            ? viewModel.DisplayedValue.Replace(CultureUtils.ThinSpace, string.Empty)
            : viewModel.DisplayedValue;
    }
}
