namespace Ralrarex.Visuals.Dialogs;

/// <summary>
/// Fixed dialog size presets; Variable leaves the size to the content.
/// </summary>
public enum DialogSize {
    Small,
    SmallWidthVariableHeight,
    Medium,
    Large,
    XLarge,
    XxLarge,
    Variable,
    // The names the program's screens give the same presets.
    Default = Small,
    Standard = Medium,
    Auto = Variable,
    OneLineMarkup = SmallWidthVariableHeight,
    Huge = XxLarge,
    // The names a display transmitter's groups (DFON) give a narrow and a normal dialog.
    Narrow = Small,
    // The name the HOGxxx plugin gives the medium size.
    Normal = Medium
}
