/*
 * Keeps a list of vendor nodes in step with an IODD manager, and lets a double-clicked row jump to
 * the matching vendor in the item selector. The list is rebuilt from scratch when the current item
 * changes and when any of the five subscribed IODD added or removed events arrives. The aggregator
 * delivers these events on the UI thread, so the bound collection changes there. A rebuild only
 * happens while the current item is an AddIoddsViewModel whose item model is an IIoddManager;
 * otherwise the previous list stays as it is.
 */
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Ralrarex.Common.Import.IoLink;
using Ralrarex.Plugins.AddOns.IoddExplorer.ItemSelector;
using Ralrarex.Plugins.AddOns.IoddExplorer.Pages;
using Ralrarex.Visuals.UserControls.ViewModels;
using Caliburn.Micro;

namespace Ralrarex.Plugins.AddOns.IoddExplorer.Docs
{
    public class ImportedIoddsOverviewViewModel :
        Common.PluginInterfaces.DocViewModelBase,
        IHandle<IoddAddedEvent>,
        IHandle<IoddsAddedEvent>,
        IHandle<IoddRemovedEvent>,
        IHandle<IoddsRemovedEvent>,
        IHandle<IoddsForVendorRemovedEvent>
    {
        /// <summary>
        /// Used only by RowDoubleClick to select a node in the item selector.
        /// </summary>
        private readonly IItemSelectorNavigator _navigator;
        /// <summary>
        /// Bound collection that is always cleared and refilled, never patched entry by entry.
        /// </summary>
        public BindableCollection<VendorNodeViewModel> VendorList { get; } = new BindableCollection<VendorNodeViewModel>();

        public ImportedIoddsOverviewViewModel(
            IItemSelectorNavigator navigator,
            IEventAggregator eventAggregator
            )
        {
            DisplayName = "Imported IODDs Overview";
            _navigator = navigator;

            // The handlers change VendorList, which is bound to the view, so events are received
            // on the UI thread.
            eventAggregator.SubscribeOnUIThread(this);
        }

        /// <summary>
        /// Each HandleAsync overload forwards to its synchronous Handle and returns an already
        /// completed task, because the rebuild does no asynchronous work.
        /// </summary>
        public Task HandleAsync(IoddAddedEvent message, CancellationToken cancellationToken)
        {
            Handle(message);
            return Task.CompletedTask;
        }

        public Task HandleAsync(IoddRemovedEvent message, CancellationToken cancellationToken)
        {
            Handle(message);
            return Task.CompletedTask;
        }

        public Task HandleAsync(IoddsAddedEvent message, CancellationToken cancellationToken)
        {
            Handle(message);
            return Task.CompletedTask;
        }
        public Task HandleAsync(IoddsForVendorRemovedEvent message, CancellationToken cancellationToken)
        {
            Handle(message);
            return Task.CompletedTask;
        }

        public Task HandleAsync(IoddsRemovedEvent message, CancellationToken cancellationToken)
        {
            Handle(message);
            return Task.CompletedTask;
        }

        /// <summary>
        /// Every Handle overload ignores the event payload and does a full rebuild, so the list
        /// shows the manager's current state rather than replaying single changes.
        /// </summary>
        public void Handle(IoddAddedEvent message)
        {
            UpdateVendorList();
        }
        public void Handle(IoddRemovedEvent message)
        {
            UpdateVendorList();
        }

        public void Handle(IoddsAddedEvent message)
        {
            UpdateVendorList();
        }
        public void Handle(IoddsForVendorRemovedEvent message)
        {
            UpdateVendorList();
        }

        public void Handle(IoddsRemovedEvent message)
        {
            UpdateVendorList();
        }

        public override void UpdateCurrentItem(Common.PluginInterfaces.AddOn.IItemModelContainer item)
        {
            // The base call must come first so that UpdateVendorList sees the new CurrentItem.
            base.UpdateCurrentItem(item);
            UpdateVendorList();
        }

        public Task RowDoubleClick(object o)
        {
            // Rows that are not vendor nodes, including null, do nothing.
            if (o is not VendorNodeViewModel selectorVendorNodeVm)
            {
                return Task.CompletedTask;
            }

            return _navigator.NavigateTo(model =>
            {
                // Matches selector nodes whose item model is a VendorInfo with the same Id as the
                // clicked row's VendorId.
                if (model is VendorNodeViewModel vendorVm && vendorVm.ItemModel is VendorInfo vendor)
                {
                    return vendor.Id == selectorVendorNodeVm.VendorId;
                }

                return false;
            });
        }

        public override bool IsAssociatedWithItem(Common.PluginInterfaces.IAssociableItem item)
        {
            // This document belongs only to the AddIoddsPage.
            return item is AddIoddsPage;
        }

        private void UpdateVendorList()
        {
            // If either guard fails, the list is not cleared and keeps its previous content.
            if (CurrentItem is not AddIoddsViewModel addIoddsVm)
            {
                return;
            }

            if (addIoddsVm.ItemModel is not IIoddManager ioddManager)
            {
                return;
            }

            GenerateVendorList(ioddManager);
        }

        private void GenerateVendorList(IIoddManager ioddManager)
        {
            VendorList.Clear();

            // One VendorNodeViewModel per vendor info, each also given the manager.
            VendorList.AddRange(ioddManager.GetVendorInfos().Select(x => new VendorNodeViewModel(x, ioddManager)));
        }
    }
}
