using Ralrarex.Common.Devices.Variables;
using Ralrarex.Visuals.UserControls.DeviceTable.Common.Editors.DisplayFormat;

namespace Ralrarex.Visuals.UserControls.DeviceTable.Common.Editors;

/// <summary>
/// Free-entry editor for floats, checked against the item's range if it has one.
/// </summary>
public class FloatItemViewModel : NumericItemViewModel<float>
{
    public FloatItemViewModel(ISensorVariable<float?> variable, IDisplayFormatHandler<float?> displayFormatHandler)
        : base(variable, displayFormatHandler)
    {
    }
}
