namespace Ralrarex.Ui.ViewModels;

/// <summary>
/// The FAQ tab of the help dialog.
/// </summary>
public interface IHelpFaqDialog
{
}
