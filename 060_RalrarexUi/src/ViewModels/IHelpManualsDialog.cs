namespace Ralrarex.Ui.ViewModels;

/// <summary>
/// The manuals tab of the help dialog.
/// </summary>
public interface IHelpManualsDialog
{
}
