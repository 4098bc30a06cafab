/*
 * Combo box editor for unsigned 64-bit device values; all of its behaviour comes from
 * NumericComboBoxViewModel with T set to ulong.
 */
using Ralrarex.Common.Import.DataItem;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Visuals.UserControls.DeviceTable.Common.Editors.DisplayFormat;

namespace Ralrarex.Visuals.UserControls.DeviceTable.Common.Editors;

public class UIntegerComboBoxViewModel : NumericComboBoxViewModel<ulong>
{
    public UIntegerComboBoxViewModel(ISensorVariable<ulong?> variable,
        IDisplayFormatHandler<ulong?> displayFormatHandler)
        : base(variable, displayFormatHandler)
    {
    }
}
