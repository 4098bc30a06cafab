/*
 * Lists the IODDs belonging to the vendor node currently selected in the item selector.
 * UpdateCurrentItem stores the node, sets the title and rebuilds IoddList from the node's
 * IoddEntryViewModel children, wrapping each one in a new IoddInfoViewModel. Add events concerning
 * that vendor trigger the same rebuild. Logo and name are read from the first list entry, and a
 * row double-click navigates to the matching entry node.
 */
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Ralrarex.Common.Import.IoLink;
using Ralrarex.Common.Logging;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Plugins.AddOns.IoddExplorer.Groups;
using Ralrarex.Plugins.AddOns.IoddExplorer.ItemSelector;
using Ralrarex.Plugins.AddOns.IoddExplorer.Pages;
using Ralrarex.Visuals.UserControls.ViewModels;
using Caliburn.Micro;

namespace Ralrarex.Plugins.AddOns.IoddExplorer.Docs
{
    public class VendorIoddListViewModel : DocViewModelBase, IHandle<IoddAddedEvent>, IHandle<IoddsAddedEvent>
    {
        private readonly IIoddManager _ioddManager;
        private readonly IItemSelectorNavigator _navigator;
        private VendorNodeViewModel? _vendorNode;

        public BindableCollection<IoddInfoViewModel> IoddList { get; } = new();

        public VendorIoddListViewModel(IItemSelectorNavigator navigator, IIoddManager ioddManager)
        {
            this._navigator = navigator;
            this._ioddManager = ioddManager;
        }

        /// <summary>
        /// Taken from the first list entry; null while the list is empty.
        /// </summary>
        public System.Windows.Media.Imaging.BitmapImage? VendorLogo
        {
            get
            {
                if (this.IoddList is { Count: > 0 })
                {
                    return this.IoddList.First().VendorLogo;
                }

                return null;
            }
        }

        public string? VendorName
        {
            get
            {
                if (this.IoddList is { Count: > 0 })
                {
                    return this.IoddList.First().VendorName;
                }

                return null;
            }
        }

        public void Handle(IoddAddedEvent message)
        {
            // A vendor node is expected before any add event arrives; otherwise the event is
            // ignored.
            if (this._vendorNode != null && message.Iodd.VendorId == this._vendorNode.VendorId)
            {
                this.GenerateIoddList();
            }
        }

        /// <summary>
        /// Rebuilds once if any IODD in the batch has this vendor's id; the local copy keeps the
        /// lambda working on the node read at entry.
        /// </summary>
        public void Handle(IoddsAddedEvent message)
        {
            var vendorNode = this._vendorNode;
            if (vendorNode != null && message.Iodds.Any(x => x.VendorId == vendorNode.VendorId))
            {
                this.GenerateIoddList();
            }
        }

        /// <summary>
        /// When the item is not a vendor node, the field becomes null, the list ends up empty and
        /// the title is just "IODDs for ". Refresh re-notifies all bindings, which updates the
        /// computed VendorLogo and VendorName.
        /// </summary>
        public override void UpdateCurrentItem(IItemModelContainer item)
        {
            base.UpdateCurrentItem(item);

            this._vendorNode = item as VendorNodeViewModel;

            this.DisplayName = "IODDs for " + this._vendorNode?.Text;

            this.GenerateIoddList();

            this.Refresh();
        }

        public override bool IsAssociatedWithItem(IAssociableItem item)
        {
            return item is IoddsInfoPage;
        }

        /// <summary>
        /// Compares the row's Iodd with each entry's IoddIndexInfo.Iodd using ==. Rows of another
        /// type, or rows with no matching entry, do nothing.
        /// </summary>
        public async Task RowDoubleClick(object o)
        {
            if (o is not IoddInfoViewModel ioddInfo)
            {
                return;
            }

            var ioddIndexInfoViewModel = this._vendorNode?.Children!.OfType<IoddEntryViewModel>().FirstOrDefault(c => c.IoddIndexInfo.Iodd == ioddInfo.Iodd);

            if (ioddIndexInfoViewModel != null)
            {
                await this._navigator.NavigateTo(ioddIndexInfoViewModel);
            }
        }

        /// <summary>
        /// Clearing first means repeated add events or a change of vendor never leave duplicate
        /// rows.
        /// </summary>
        private void GenerateIoddList()
        {
            this.IoddList.Clear();

            if (this._vendorNode != null)
            {
                this.IoddList.AddRange(this._vendorNode.Children!.OfType<IoddEntryViewModel>().Select(c =>
                {
                    var ioddInfo = new IoddInfoViewModel(this._ioddManager);
                    ioddInfo.UpdateCurrentItem(c);
                    return ioddInfo;
                }));
            }
        }
        /// <summary>
        /// Completes synchronously by delegating to Handle; the cancellation token is not checked.
        /// </summary>
        public Task HandleAsync(IoddAddedEvent message,System.Threading.CancellationToken cancellationToken)
        {
            this.Handle(message);
            return Task.CompletedTask;
        }
        public Task HandleAsync(IoddsAddedEvent message,System.Threading.CancellationToken cancellationToken)
        {
            this.Handle(message);
            return Task.CompletedTask;
        }
    }
}
