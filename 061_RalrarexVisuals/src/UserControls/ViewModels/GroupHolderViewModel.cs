/*
 * Holds the group view models of one pane in two lists, a top list and a bottom list, and sorts
 * each new group into one of them by its content's IsOnBottom flag. It hooks every group that
 * enters either list, so that in FirstExpanded mode expanding one group collapses all the others
 * in both lists. InitializeGroupExpansion sets the mode and applies the first collapse states. The
 * other methods pass activation, deactivation, connecting, state storing and disposal on to every
 * group, always handling the top list before the bottom one.
 */
using System;
using System.Collections.Concurrent;
using System.Threading.Tasks;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.Pages;
using Ralrarex.Common.Utils;
using Caliburn.Micro;

namespace Ralrarex.Visuals.UserControls.ViewModels
{
    /// <summary>
    /// Dispose only unhooks the two collection handlers; the groups themselves are released through
    /// DisposeItems.
    /// </summary>
    public class GroupHolderViewModel : PropertyChangedBase, IDisposable
    {
        /// <summary>
        /// Groups whose content reports IsOnBottom; these take no part in the first-group expansion
        /// rules applied by InitializeGroupExpansion.
        /// </summary>
        public RangeObservableCollection<GroupViewModel<IGroupContentViewModel>> ItemsAtBottom { get; } = new();
        /// <summary>
        /// Groups not flagged for the bottom; the expansion modes in InitializeGroupExpansion act
        /// on this list.
        /// </summary>
        public RangeObservableCollection<GroupViewModel<IGroupContentViewModel>> ItemsAtTop { get; } = new();

        public GroupHolderViewModel()
        {
            // Both lists share one handler, which hooks and unhooks each group's PropertyChanged
            // and refreshes HasContent.
            ItemsAtBottom.CollectionChanged += ItemsOnCollectionChanged;
            ItemsAtTop.CollectionChanged += ItemsOnCollectionChanged;
        }

        /// <summary>
        /// Read by the PropertyChanged handler on every collapse change, so it must be set through
        /// InitializeGroupExpansion before the one-open-group rule applies.
        /// </summary>
        public GroupExpansionModes ExpansionMode { get; private set; }
        /// <summary>
        /// Kept current for bindings by ItemsOnCollectionChanged, which notifies it after every add
        /// or remove in either list.
        /// </summary>
        public bool HasContent => ItemsAtBottom.Count > 0 || ItemsAtTop.Count > 0;

        public void Dispose()
        {
            ItemsAtBottom.CollectionChanged -= ItemsOnCollectionChanged;
            ItemsAtTop.CollectionChanged -= ItemsOnCollectionChanged;
        }

        public void InitializeGroupExpansion(GroupExpansionModes expansionMode)
        {
            ExpansionMode = expansionMode;
            // Any mode not named here, such as Enabled, leaves every collapse state as it is.
            switch (ExpansionMode)
            {
                case GroupExpansionModes.FirstExpanded:
                {
                    // FirstExpanded: with three top groups, index 0 is expanded and indexes 1 and
                    // 2 are collapsed; an empty list changes nothing.
                    int itemsCount = ItemsAtTop.Count;
                    if (itemsCount > 0)
                    {
                        // This raises IsCollapsed on the group, but because it expands rather than
                        // collapses, the handler only runs the one-open rule once ExpansionMode
                        // has already been set above.
                        ItemsAtTop[0].IsCollapsed = false;
                    }

                    for (int index = 1; index < itemsCount; index++)
                    {
                        ItemsAtTop[index].IsCollapsed = true;
                    }

                    break;
                }
                case GroupExpansionModes.FirstExpandedOnce:
                {
                    // FirstExpandedOnce expands the first top group and leaves the states of the
                    // rest untouched.
                    if (ItemsAtTop.Count > 0)
                    {
                        ItemsAtTop[0].IsCollapsed = false;
                    }

                    break;
                }
                case GroupExpansionModes.FirstExpandedAutomated:
                {
                    // Each top group is collapsed at most once: its content is then marked
                    // WasFirstTimeCollapsed, so later calls skip it. Groups with null content are
                    // skipped, because the null-conditional comparison gives false.
                    foreach (var item in ItemsAtTop)
                    {
                        if (item.Content?.WasFirstTimeCollapsed == false)
                        {
                            item.IsCollapsed = true;
                            item.Content.WasFirstTimeCollapsed = true;
                        }
                    }

                    break;
                }
            }
        }

        /// <summary>
        /// Removing the groups raises CollectionChanged, and the handler unhooks every group that
        /// the notification lists in OldItems.
        /// </summary>
        public void Clear()
        {
            ItemsAtBottom.Clear();
            ItemsAtTop.Clear();
        }

        /// <summary>
        /// Contents are activated one at a time in list order, each awaited before the next; groups
        /// without content are skipped.
        /// </summary>
        public async Task Activate()
        {
            foreach (var temp in ItemsAtTop)
            {
                if (temp.Content is not null)
                {
                    await temp.Content.ActivateAsync();
                }
            }

            foreach (var temp in ItemsAtBottom)
            {
                if (temp.Content is not null)
                {
                    await temp.Content.ActivateAsync();
                }
            }
        }

        /// <summary>
        /// Deactivates in the same order as Activate, passing close on to each content.
        /// </summary>
        public async Task Deactivate(bool close)
        {
            foreach (var temp in ItemsAtTop)
            {
                if (temp.Content is not null)
                {
                    await temp.Content.DeactivateAsync(close);
                }
            }

            foreach (var temp in ItemsAtBottom)
            {
                if (temp.Content is not null)
                {
                    await temp.Content.DeactivateAsync(close);
                }
            }
        }

        /// <summary>
        /// Passed on to both lists; call it together with CollectionChangeEnd around a batch of
        /// changes.
        /// </summary>
        public void CollectionChangeBegin()
        {
            ItemsAtTop.CollectionChangeBegin();
            ItemsAtBottom.CollectionChangeBegin();
        }

        public void CollectionChangeEnd()
        {
            ItemsAtTop.CollectionChangeEnd();
            ItemsAtBottom.CollectionChangeEnd();
        }

        /// <summary>
        /// Reads Content.IsOnBottom directly, so the group must already have content; AddChained is
        /// the variant that sends groups without content to the top list.
        /// </summary>
        public void Add(GroupViewModel<IGroupContentViewModel> groupViewModel)
        {
            if (groupViewModel.Content.IsOnBottom)
            {
                ItemsAtBottom.Add(groupViewModel);
            }
            else
            {
                ItemsAtTop.Add(groupViewModel);
            }
        }

        public void StoreInGroupStateHandler(GroupExpansionModes mode, Utils.GroupStateHandler groupStateHandler, IDocViewModel docViewModel)
        {
            // The top list is stored only in Enabled, FirstExpandedOnce and
            // FirstExpandedAutomated; in FirstExpanded and any other mode only the bottom groups
            // are stored.
            if (mode == GroupExpansionModes.Enabled || mode == GroupExpansionModes.FirstExpandedOnce || mode == GroupExpansionModes.FirstExpandedAutomated)
                foreach (var item in ItemsAtTop)
                    groupStateHandler.Store(item, docViewModel);

            foreach (var temp in ItemsAtBottom)
                groupStateHandler.Store(temp, docViewModel);
        }

        public void DisposeItems()
        {
            ItemsAtTop.DisposeItems();
            ItemsAtBottom.DisposeItems();
        }

        /// <summary>
        /// Each group's content is handed to GroupConnector together with the active document;
        /// Disconnect below walks the lists in the same order.
        /// </summary>
        public void Connect(IDocViewModel activeDoc)
        {
            foreach (var item in ItemsAtTop)
            {
                GroupConnector.Connect(item.Content, activeDoc);
            }

            foreach (var item in ItemsAtBottom)
            {
                GroupConnector.Connect(item.Content, activeDoc);
            }
        }

        public void Disconnect(IDocViewModel activeDoc)
        {
            foreach (var item in ItemsAtTop)
            {
                GroupConnector.Disconnect(item.Content, activeDoc);
            }

            foreach (var item in ItemsAtBottom)
            {
                GroupConnector.Disconnect(item.Content, activeDoc);
            }
        }

        /// <summary>
        /// Returns whatever the chosen list's AddChained returns, so callers can chain the call on
        /// its result.
        /// </summary>
        public GroupViewModel<IGroupContentViewModel> AddChained(GroupViewModel<IGroupContentViewModel> groupViewModel)
        {
            if (groupViewModel.Content is not null && groupViewModel.Content.IsOnBottom)
            {
                return ItemsAtBottom.AddChained(groupViewModel);
            }

            return ItemsAtTop.AddChained(groupViewModel);
        }

        /// <summary>
        /// Only items listed in the notification are rehooked, so a single group never gets two
        /// handlers from one add.
        /// </summary>
        private void ItemsOnCollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (e.OldItems is not null)
            {
                foreach (var item in e.OldItems)
                {
                    ((GroupViewModel<IGroupContentViewModel>)item).PropertyChanged -= PaneGroupsViewModel_PropertyChanged;
                }
            }

            if (e.NewItems is not null)
            {
                foreach (var item in e.NewItems)
                {
                    ((GroupViewModel<IGroupContentViewModel>)item).PropertyChanged += PaneGroupsViewModel_PropertyChanged;
                }
            }

            NotifyOfPropertyChange(nameof(HasContent));
        }

        /// <summary>
        /// Setting another group's IsCollapsed to true raises this handler again, but that call
        /// fails the IsCollapsed == false test, so the loop does not recurse.
        /// </summary>
        private void PaneGroupsViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // in FirstExpanded mode only one item can be expanded at a time
            if (sender is GroupViewModel<IGroupContentViewModel> item &&
                e.PropertyName == nameof(GroupViewModel<IGroupContentViewModel>.IsCollapsed) &&
                ExpansionMode == GroupExpansionModes.FirstExpanded &&
                item.IsCollapsed == false)
            {
                // after that other items should be collapsed,
                foreach (var temp in ItemsAtTop)
                {
                    if (temp != item)
                    {
                        temp.IsCollapsed = true;
                    }
                }

                foreach (var temp in ItemsAtBottom)
                {
                    if (temp != item)
                    {
                        temp.IsCollapsed = true;
                    }
                }
            }
        }
    }
}
