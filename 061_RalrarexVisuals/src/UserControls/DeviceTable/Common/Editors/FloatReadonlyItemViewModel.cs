/*
 * Fixes the generic numeric read-only row to float, so the variable's nullable float value is read
 * and shown through the given format handler.
 */
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Visuals.UserControls.DeviceTable.Common.Editors.DisplayFormat;

namespace Ralrarex.Visuals.UserControls.DeviceTable.Common.Editors;

/// <summary>
/// Read-only row for a float variable.
/// </summary>
public class FloatReadonlyItemViewModel : NumericReadonlyItemViewModel<float>
{
    /// <summary>
    /// Both arguments go unchanged to the generic base, which holds and formats the value.
    /// </summary>
    public FloatReadonlyItemViewModel(ISensorVariable<float?> variable, IDisplayFormatHandler<float?> displayFormatHandler)
        : base(variable, displayFormatHandler)
    {
    }
}
