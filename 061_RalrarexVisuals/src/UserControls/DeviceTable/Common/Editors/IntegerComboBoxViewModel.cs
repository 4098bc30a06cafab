using Ralrarex.Common.Import.DataItem;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Visuals.UserControls.DeviceTable.Common.Editors.DisplayFormat;

namespace Ralrarex.Visuals.UserControls.DeviceTable.Common.Editors;

/// <summary>
/// Pick-list editor for signed integers. All of its behaviour comes from the numeric base with T
/// set to long.
/// </summary>
public class IntegerComboBoxViewModel : NumericComboBoxViewModel<long>
{
    public IntegerComboBoxViewModel(ISensorVariable<long?> variable,
        IDisplayFormatHandler<long?> displayFormatHandler)
        : base(variable, displayFormatHandler)
    {
    }
}
