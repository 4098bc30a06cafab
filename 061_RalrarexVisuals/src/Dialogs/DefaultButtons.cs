namespace Ralrarex.Visuals.Dialogs;

/// <summary>
/// Button sets a dialog shows when its content does not provide its own buttons.
/// </summary>
public enum DefaultButtons {
    Ok,
    Cancel,
    Close,
    None,
    OkAndCancel,
    YesAndNo,
    // The names the program's screens give the same sets.
    YesNo = YesAndNo,
    OK = Ok
}
