namespace Ralrarex.Ui.ViewModels;

/// <summary>
/// The settings dialog (customization, plugins).
/// </summary>
public interface ISettingsBoxDialog
{
}
