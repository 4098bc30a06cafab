namespace Ralrarex.Common.PluginInterfaces
{
    /// <summary>
    /// Something a document can belong to, such as a page or a tabbed document; a document tells
    /// through IsAssociatedWithItem whether it belongs to it.
    /// </summary>
    public interface IAssociableItem
    {
    }
}
