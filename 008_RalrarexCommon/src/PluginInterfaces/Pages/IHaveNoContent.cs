namespace Ralrarex.Common.PluginInterfaces.Pages
{
    /// <summary>
    /// Marks a page that shows nothing of its own (e.g. while no item is selected): the main screen
    /// hides the page list for it.
    /// </summary>
    public interface IHaveNoContent
    {
    }
}
