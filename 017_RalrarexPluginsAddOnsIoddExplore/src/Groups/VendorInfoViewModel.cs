/*
 * Shows details of the vendor selected in the tree next to a VendorIoddListViewModel document and
 * lets the user remove all of that vendor's IODDs. The Vendor properties read through _vendorInfo
 * and are null until UpdateCurrentItem receives a vendor node. The remove button is enabled, and
 * the loading text hidden, once the manager has loaded: either already at construction or when
 * IoddsLoadedEvent arrives.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Media.Imaging;
using Ralrarex.Common.Import.IoLink;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Plugins.AddOns.IoddExplorer.Docs;
using Ralrarex.Plugins.AddOns.IoddExplorer.ItemSelector;
using Ralrarex.Visuals.Dialogs;
using Caliburn.Micro;
using JetBrains.Annotations;

namespace Ralrarex.Plugins.AddOns.IoddExplorer.Groups
{
    [UsedImplicitly]
    public sealed class VendorInfoViewModel : GroupContentViewModelBase, IHandle<IoddsLoadedEvent>
    {
        private readonly IIoddManager _ioddManager;
        private readonly IWindowManager _windowManager;
        private VendorInfo _vendorInfo;

        public VendorInfoViewModel(IIoddManager ioddManager, IWindowManager windowManager, IEventAggregator? eventAggregator)
        {
            _ioddManager = ioddManager ?? throw new ArgumentNullException(nameof(ioddManager));
            _windowManager = windowManager ?? throw new ArgumentNullException(nameof(windowManager));
            // Handlers run on the UI thread, so they can set bound properties. Without an
            // aggregator, the button is enabled only if loading had already finished here.
            eventAggregator?.SubscribeOnUIThread(this);

            // Covers loading that finished before this view model existed, because that event will
            // not arrive again.
            if (_ioddManager.HasLoaded)
            {
                EnableIoddRemoveButton();
            }

            SortingIndex = 1;
        }

        [UsedImplicitly]
        public string VendorId => _vendorInfo?.Id.ToString();

        [UsedImplicitly]
        public string VendorName => _vendorInfo?.Name;

        [UsedImplicitly]
        public BitmapImage VendorLogo => _vendorInfo?.Logo;

        [UsedImplicitly]
        public string VendorText => _vendorInfo?.Text;

        [UsedImplicitly]
        public string VendorUrl => _vendorInfo?.Url;

        /// <summary>
        /// Not notified on its own; the Refresh call in UpdateCurrentItem updates its binding.
        /// </summary>
        [UsedImplicitly]
        public int IoddCount { get; private set; }

        private bool _isRemoveEnabled;
        /// <summary>
        /// Gets or sets a value indicating whether the
        /// <see cref="Remove"/> button is enabled.
        /// </summary>
        public bool IsRemoveEnabled
        {
            get => _isRemoveEnabled;
            set => Set(ref _isRemoveEnabled, value);
        }


        /// <summary>
        /// The field starts at Visibility.Visible, the enum's default, so the loading text shows
        /// until EnableIoddRemoveButton runs.
        /// </summary>
        private Visibility _loadingTextVisibility;

        public Visibility LoadingTextVisibility
        {
            get => _loadingTextVisibility;
            set => Set(ref _loadingTextVisibility, value);
        }

        /// <inheritdoc/>
        public Task HandleAsync(IoddsLoadedEvent message, CancellationToken cancellationToken)
        {
            EnableIoddRemoveButton();

            return Task.CompletedTask;
        }

        /// <inheritdoc/>
        public override bool IsGroupAssociatedWith(IItemModelContainer? item, IDocViewModel? doc)
        {
            return doc is VendorIoddListViewModel;
        }

        /// <inheritdoc/>
        public override void UpdateCurrentItem(IItemModelContainer? item)
        {
            base.UpdateCurrentItem(item);

            // Items that are not vendor nodes leave the previous vendor displayed.
            if (item is VendorNodeViewModel treeItem)
            {
                DisplayName = treeItem.Text;
                NotifyOfPropertyChange(nameof(DisplayName));

                if (treeItem.ItemModel is VendorInfo vendorInfo)
                {
                    _vendorInfo = vendorInfo;
                    IoddCount = _vendorInfo.IoddIndexInfos.Count;

                    // Refresh raises a change for every property, which updates the computed
                    // Vendor properties and IoddCount together.
                    Refresh();
                }
            }
        }

        public async Task Remove()
        {
            // Does nothing until a vendor has been selected.
            if (_vendorInfo == null)
            {
                return;
            }

            bool? confirm = await _windowManager.ShowDialogAsync(
                new DialogViewModel(
                    "Info",
                    $"All {IoddCount} IODDs of:\n\n{VendorName} ({VendorId})\n\nwill be removed",
                    defaultButtons: DefaultButtons.YesAndNo));

            // Only an explicit No stops here; any other dialog result goes on to the removal.
            if (confirm == false)
            {
                return;
            }

            // Removes by vendor ID only.
            _ioddManager.RemoveIoddsForVendor(_vendorInfo.Id);
        }

        private void EnableIoddRemoveButton()
        {
            IsRemoveEnabled = true;
            LoadingTextVisibility = Visibility.Collapsed;
        }
    }
}
