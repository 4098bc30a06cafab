namespace Ralrarex.Ui.ViewModels;

/// <summary>
/// The overview of the extensions.
/// </summary>
public interface IExtensionsDialog
{
}
