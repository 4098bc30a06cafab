/*
 * Fixes the generic numeric read-only row to long, so the variable's nullable long value is read
 * and shown through the given format handler.
 */
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Visuals.UserControls.DeviceTable.Common.Editors.DisplayFormat;

namespace Ralrarex.Visuals.UserControls.DeviceTable.Common.Editors;

/// <summary>
/// Read-only row for a signed integer variable.
/// </summary>
public class IntegerReadonlyItemViewModel : NumericReadonlyItemViewModel<long>
{
    /// <summary>
    /// Both arguments go unchanged to the generic base, which holds and formats the value.
    /// </summary>
    public IntegerReadonlyItemViewModel(ISensorVariable<long?> variable, IDisplayFormatHandler<long?> displayFormatHandler)
        : base(variable, displayFormatHandler)
    {
    }
}
