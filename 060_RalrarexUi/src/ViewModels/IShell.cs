namespace Ralrarex.Ui.ViewModels;

/// <summary>
/// The program's main window (ShellViewModel).
/// </summary>
public interface IShell
{
}
