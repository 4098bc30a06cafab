using Ralrarex.Common.Devices.Variables;
using Ralrarex.Visuals.UserControls.DeviceTable.Common.Editors.DisplayFormat;

namespace Ralrarex.Visuals.UserControls.DeviceTable.Common.Editors;

/// <summary>
/// Free-entry editor for signed integers, checked against the item's range if it has one.
/// </summary>
public class IntegerItemViewModel : NumericItemViewModel<long>
{
    public IntegerItemViewModel(ISensorVariable<long?> variable, IDisplayFormatHandler<long?> displayFormatHandler)
        : base(variable, displayFormatHandler)
    {
    }
}
