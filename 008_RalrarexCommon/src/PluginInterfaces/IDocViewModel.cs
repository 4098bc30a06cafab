using Ralrarex.Common.Interfaces;

namespace Ralrarex.Common.PluginInterfaces
{
    /// <summary>
    /// A document shown as a tab of a page for the selected item. Tabbed documents hold documents
    /// in turn, so a document is an associable item too.
    /// </summary>
    public interface IDocViewModel : ITabItem, IDependOnSelectedItem, IAssociableItem
    {
        /// <summary>
        /// Documents are ordered by this index, lowest first.
        /// </summary>
        int SortingIndex { get; }

        bool IsVisible { get; set; }

        bool IsAssociatedWithItem(IAssociableItem item);
    }
}
