/*
 * Dialog content that supplies its own list of button definitions.
 */
namespace Ralrarex.Visuals.Dialogs;

public interface IHaveOwnDialogButtons {
    List<DialogButtonDefinition> DialogButtonDefinitions { get; }
}
