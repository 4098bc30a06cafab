/*
 * Placeholder editor for items with no variable. It holds no value, displays nothing, applies
 * nothing and never reports a validation error.
 */
namespace Ralrarex.Visuals.UserControls.DeviceTable.Common.Editors;

public class UnknownItemViewModel : ValueEditorViewModel
{
    public UnknownItemViewModel()
        : base(null) { }

    protected override bool IsLocalValueNull()
    {
        return true;
    }

    protected override bool LocalValueEqualsDeviceValue()
    {
        return false;
    }

    protected override string GetDisplayedValue()
    {
        return string.Empty;
    }

    protected override void ReadFromVariableInternal() { }

    public override void Apply() { }

    protected override string ParseAndValidateValueInternal(string value)
    {
        // Returning null counts as a successful parse. Typed text therefore moves the state to
        // LocallyChanged, and the displayed text resets to empty once editing ends.
        return null;
    }
}
