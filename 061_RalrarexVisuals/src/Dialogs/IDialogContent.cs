/*
 * Dialog content exposing an OnDeactivate hook with no arguments or result.
 */
namespace Ralrarex.Visuals.Dialogs;

public interface IDialogContent {
    void OnDeactivate();
}
