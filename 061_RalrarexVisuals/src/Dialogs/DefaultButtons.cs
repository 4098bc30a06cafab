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
    OK = Ok,
    /// <summary>
    /// Remove (true) and Cancel (false), to confirm a removal.
    /// </summary>
    RemoveAndCancel = YesAndNo + 1,
    // The names the device library gives the sets.
    Yes_No = YesAndNo,
    OK_Cancel = OkAndCancel,
    // The names a display transmitter's groups (DFON) give the sets: none set (the dialog's own
    // buttons) and Ok and Cancel.
    NotSet = None,
    OkCancel = OkAndCancel,
    OKCancel = OkAndCancel,
    Remove_Cancel = RemoveAndCancel
}
