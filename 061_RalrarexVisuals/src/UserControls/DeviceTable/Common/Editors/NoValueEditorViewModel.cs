namespace Ralrarex.Visuals.UserControls.DeviceTable.Common.Editors;

/// <summary>
/// Value cell of a row without a value (a menu, a tab): always empty and in sync, with no variable
/// to read.
/// </summary>
public class NoValueEditorViewModel : ValueViewModel
{
    public NoValueEditorViewModel()
        : base(null)
    {
    }

    protected override bool IsLocalValueNull() => true;

    protected override bool LocalValueEqualsDeviceValue() => true;

    protected override string GetDisplayedValue() => string.Empty;

    protected override void ReadFromVariableInternal()
    {
    }
}
