namespace Ralrarex.Common.PluginInterfaces
{
    /// <summary>
    /// Marks a document that shows its own tab bar (a device table with one tab per menu), so the
    /// page shows none for it.
    /// </summary>
    public interface IHandleTabsOnMyOwn
    {
    }
}
