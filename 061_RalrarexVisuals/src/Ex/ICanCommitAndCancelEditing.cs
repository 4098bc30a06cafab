/*
 * Edit transaction pair: commit the pending edit or cancel it.
 */
namespace Ralrarex.Visuals.Ex;

public interface ICanCommitAndCancelEditing {
    void CommitEdit();
    void CancelEdit();
}
