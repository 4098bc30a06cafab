/*
 * An expandable IODD item that holds read-only observable children, with a separate collection for
 * the visible ones.
 */
using System.Collections.ObjectModel;
using Ralrarex.Common.Interfaces;

namespace Ralrarex.Visuals.UserControls.IoLink.ViewModels
{
    public interface IIoddNodeItem : IIoddItem, IExpandable
    {
        ReadOnlyObservableCollection<IIoddItem> Children { get; }
        ReadOnlyObservableCollection<IIoddItem> VisibleChildren { get; }
    }
}
