namespace Ralrarex.Visuals.Utils
{
    /// <summary>
    /// Marks a document that takes a while to build; the page shows the busy indicator while it
    /// changes to it.
    /// </summary>
    public interface INeedBusyIndicator
    {
    }
}
