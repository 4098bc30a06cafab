/*
 * Reports whether the current input is valid.
 */
namespace Ralrarex.Visuals.Ex;

public interface IInputValidator {
    bool IsInputValid { get; }
}
