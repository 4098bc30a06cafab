namespace Ralrarex.Ui.ViewModels;

/// <summary>
/// The about dialog (software info, data restore, terms, third-party licences).
/// </summary>
public interface IAboutBoxDialog
{
}
