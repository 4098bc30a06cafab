/*
 * Base for childless tree items that may be pinned as favorites through an optional pinning
 * context. The context menu offers Add or Remove according to the current pin state, and each
 * toggle re-notifies ContextMenu so the label flips.
 */
using System.Collections.ObjectModel;
using Ralrarex.Common.Devices;
using Ralrarex.Visuals.UserControls.DeviceTable.Common.Ranges;
using Ralrarex.Visuals.UserControls.ViewModels;

namespace Ralrarex.Visuals.UserControls.DeviceTable.Common.ViewModels;

public abstract class LeafItemViewModelBase : ItemViewModelBase, IIdentity
{
    private readonly IPinningContext? _pinningContext;

    protected LeafItemViewModelBase(IPinningContext? pinningContext)
    {
        _pinningContext = pinningContext;
    }

    public bool IsExpanded { get; set; }

    public ReadOnlyObservableCollection<IItemViewModel> VisibleChildren { get; }

    public void Pin()
    {
        // Without a pinning context the toggle does nothing.
        if (_pinningContext == null)
        {
            return;
        }

        if (_pinningContext.IsPinned(this))
        {
            _pinningContext.UnPin(this);
        }
        else
        {
            _pinningContext.Pin(this);
        }

        NotifyOfPropertyChange(nameof(ContextMenu));
    }

    protected override List<ContextMenuItemViewModel> BuildContextMenu()
    {
        var contextMenu = base.BuildContextMenu();

        AddPinningMenuEntry(contextMenu);

        return contextMenu;
    }

    private void AddPinningMenuEntry(List<ContextMenuItemViewModel> contextMenu)
    {
        // The menu entry also requires the item to implement IPinnable, while Pin itself checks
        // only the context.
        if (_pinningContext == null || this is not IPinnable)
        {
            return;
        }

        if (_pinningContext.IsPinned(this))
        {
            contextMenu.Add(new ContextMenuItemViewModel("Remove from favorites", Pin));
        }
        else
        {
            contextMenu.Add(new ContextMenuItemViewModel("Add to favorites", Pin));
        }
    }

    /// <summary>
    /// Used to identify the item, for example as the key the pinning context recognises when it
    /// reports IsPinned.
    /// </summary>
    public abstract string UniqueId { get; }
}
