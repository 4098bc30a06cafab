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
    /// <summary>
    /// Remove (true) and Cancel (false), to confirm a removal.
    /// </summary>
    RemoveAndCancel = YesAndNo + 1,
}
