using System.Globalization;

namespace Ralrarex.Visuals.UserControls.DeviceTable.Common.Editors;

public abstract partial class NumericComboBoxViewModel<T>
{
    /// <summary>
    /// Parses a plain value text (invariant culture, no display format), e.g. "31" or "2.5".
    /// </summary>
    private static bool ParseValueString(string text, out T value)
    {
        return T.TryParse(text, NumberStyles.Any, CultureInfo.InvariantCulture, out value);
    }
}
