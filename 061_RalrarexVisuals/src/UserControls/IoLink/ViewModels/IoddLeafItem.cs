/*
 * Base class for leaf items in the device menu tree that can be marked as favorites through a
 * shared pinning context. Pin toggles the item's pinned state. BuildContextMenu adds the favorites
 * entry after the base entries, with a label that depends on the current state. Without a pinning
 * context neither does anything.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Ralrarex.Common.Devices;
using Ralrarex.Visuals.UserControls.ViewModels;

namespace Ralrarex.Visuals.UserControls.IoLink.ViewModels
{
    public abstract class IoddLeafItem : IoddItem, IIdentity
    {
        private readonly IPinningContext _pinningContext;

        protected IoddLeafItem(IPinningContext pinningContext)
        {
            _pinningContext = pinningContext;
        }

        public bool IsExpanded { get; set; }

        public ReadOnlyObservableCollection<IIoddItem> VisibleChildren { get; }

        public abstract string UniqueId { get; }

        /// <summary>
        /// Toggles the state: a pinned item is unpinned and an unpinned item is pinned.
        /// </summary>
        public void Pin()
        {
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

            // Raises the change notification for ContextMenu so the menu is rebuilt and its
            // favorites label flips.
            NotifyOfPropertyChange("ContextMenu");
        }
        
        protected override List<ContextMenuItemViewModel> BuildContextMenu()
        {
            var contextMenu = base.BuildContextMenu();

            AddPinningMenuEntry(contextMenu);

            return contextMenu;
        }

        private void AddPinningMenuEntry(List<ContextMenuItemViewModel> contextMenu)
        {
            // The entry appears only when the concrete subclass also implements IPinnable.
            if (_pinningContext != null && this is IPinnable)
            {
                if (_pinningContext.IsPinned(this))
                {
                    contextMenu.Add(new ContextMenuItemViewModel("Remove from favorites", Pin));
                }
                else
                {
                    contextMenu.Add(new ContextMenuItemViewModel("Add to favorites", Pin));
                }
            }
        }
    }
}
