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
    // The name a display transmitter's groups (DFON) give none set (the dialog's own buttons).
    NotSet = None,
    OKCancel = OkAndCancel,
    Remove_Cancel = RemoveAndCancel,
    // The name the HOGxxx and DFON plugins give OK and Cancel.
    OkCancel = OkAndCancel
}
