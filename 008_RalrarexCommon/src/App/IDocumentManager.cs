using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.Pages;

namespace Ralrarex.Common.App
{
    /// <summary>
    /// Lookups return every matching document, so callers must handle zero, one or several results;
    /// a null item is allowed.
    /// </summary>
    public interface IDocumentManager
    {
        /// <summary>
        /// Finds the documents of the given page that accept the given item.
        /// </summary>
        IEnumerable<IDocViewModel> GetDocsOnPage(IPage page, object? itemModel);

        /// <summary>
        /// Finds the sub documents of the given tabbed document that accept the given item.
        /// </summary>
        IEnumerable<IDocViewModel> GetSubDocsOnTabbedDoc(ITabbedDocViewModel tabbedDocVm,
            object? itemModel);
    }
}
