namespace Ralrarex.Ui.ViewModels;

/// <summary>
/// The help dialog (videos, manuals, FAQ).
/// </summary>
public interface IHelpContentDialog
{
}
