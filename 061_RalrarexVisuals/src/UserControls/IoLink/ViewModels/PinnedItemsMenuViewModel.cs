/*
 * A menu node whose children follow the pinned items of a pinning context. It subscribes to the
 * context's ItemsChanged in the constructor and unsubscribes in Dispose. On each change it removes
 * children that are no longer pinned and adds newly pinned ones. It expands when the first pin
 * arrives and collapses when none remain.
 */
namespace Ralrarex.Visuals.UserControls.IoLink.ViewModels
{
    using System;
    using System.Linq;

    public class PinnedItemsMenuViewModel : IoddNodeItemViewModel
    {
        private readonly IPinningContext _pinningContext;

        public PinnedItemsMenuViewModel(string name, IPinningContext pinningContext)
            : base(name)
        {
            _pinningContext = pinningContext;

            _pinningContext.ItemsChanged += PinningContextItemsChanged;
        }

        public override bool IsPinningInfoVisible => VisibleChildren.Count == 0;

        public override void Dispose()
        {
            base.Dispose();
            _pinningContext.ItemsChanged -= PinningContextItemsChanged;
        }

        private void PinningContextItemsChanged(object sender, EventArgs e)
        {
            // This is checked before the children are synced, because afterwards VisibleChildren
            // would no longer be empty and the first pin could not be told apart.
            if (VisibleChildren.Count == 0 && _pinningContext.Items.Any())
            {
                IsExpanded = true;
            }

            RemoveChildren(VisibleChildren.Except(_pinningContext.Items));
            AddChildren(_pinningContext.Items.Except(VisibleChildren));

            if (VisibleChildren.Count == 0)
            {
                IsExpanded = false;
            }

            // IsPinningInfoVisible is computed, so the view is told it may have changed after
            // every sync.
            NotifyOfPropertyChange(nameof(IsPinningInfoVisible));
        }
    }
}
