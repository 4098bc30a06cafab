namespace Ralrarex.Visuals.UserControls.DeviceTable.Common.Editors;

/// <summary>
/// What a text handed to an editor is: the text the editor shows (in its display format, e.g.
/// "0x1F") or the plain value text (e.g. "31", as a parameter file holds it).
/// </summary>
public enum StringType
{
    DisplayString,
    ValueString
}
