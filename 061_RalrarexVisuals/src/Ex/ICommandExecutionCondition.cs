/*
 * Decides from the command parameter whether a command may execute.
 */
namespace Ralrarex.Visuals.Ex;

public interface ICommandExecutionCondition {
    bool Evaluate(object parameter);
}
