namespace Ralrarex.Ui.ViewModels;

/// <summary>
/// The videos tab of the help dialog.
/// </summary>
public interface IHelpVideoDialog
{
}
