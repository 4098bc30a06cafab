using Ralrarex.Common.Import.DataItem;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Visuals.UserControls.DeviceTable.Common.Editors.DisplayFormat;

namespace Ralrarex.Visuals.UserControls.DeviceTable.Common.Editors;

/// <summary>
/// Pick-list editor for floats. All of its behaviour comes from the numeric base with T
/// set to float.
/// </summary>
public class FloatComboBoxViewModel : NumericComboBoxViewModel<float>
{
    public FloatComboBoxViewModel(ISensorVariable<float?> variable,
        IDisplayFormatHandler<float?> displayFormatHandler)
        : base(variable, displayFormatHandler)
    {
    }
}
