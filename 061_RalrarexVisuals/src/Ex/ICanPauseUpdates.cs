/*
 * Adds pausing and resuming of updates on top of commit and cancel editing.
 */
namespace Ralrarex.Visuals.Ex;

public interface ICanPauseUpdates : ICanCommitAndCancelEditing {
    void PauseUpdate();
    void UnpauseUpdate();
}
