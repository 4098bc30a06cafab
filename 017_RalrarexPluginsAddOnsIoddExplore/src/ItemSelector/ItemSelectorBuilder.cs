/*
 * Builds and maintains the IODD tree in the explorer's item selector: an "Import new IODDs" root
 * followed by one VendorNodeViewModel per vendor, each holding its device entries. The constructor
 * subscribes on the UI thread and shows a loading placeholder. The tree is built once, either
 * immediately if the IIoddManager has already loaded or on the first cache-loaded or loaded event,
 * guarded by a lock and a flag. After that, add and remove events patch the tree in place instead
 * of rebuilding it. Each async handler forwards to a synchronous Handle overload and completes at
 * once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Ralrarex.Common.App;
using Ralrarex.Common.Communication.Events;
using Ralrarex.Common.Import.IoLink;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.PluginInterfaces.Pages;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.AddOns.IoddExplorer.Pages;
using Ralrarex.Visuals.UserControls.ViewModels;
using Caliburn.Micro;

namespace Ralrarex.Plugins.AddOns.IoddExplorer.ItemSelector;

public class ItemSelectorBuilder : ItemSelectorBuilderBase,
                                   IHandle<IoddsCacheLoadedEvent>,
                                   IHandle<IoddsLoadedEvent>,
                                   IHandle<IoddAddedEvent>,
                                   IHandle<IoddsAddedEvent>,
                                   IHandle<IoddRemovedEvent>,
                                   IHandle<IoddsRemovedEvent>,
                                   IHandle<IoddsForVendorRemovedEvent>,
                                   IHandle<SelectIoddEvent>
{
    private const string SearchWatermarkText = "Search for name, device ID or article number ...";

    /// <summary>
    /// Static, so one lock is shared by every instance of this builder, while the flag it guards is
    /// per instance.
    /// </summary>
    private static readonly object LockObject = new();

    private readonly IEventAggregator _eventAggregator;

    private readonly IIoddManager _ioddManager;

    private readonly IPageManager _pageManager;

    /// <summary>
    /// Used by AddIodd's sorted insert; CreateOverviewNode registers the import node's label with
    /// ComparisonResult.Smaller on it.
    /// </summary>
    private readonly ExcludableItemComparer<string> _stringComparer;

    private AddIoddsViewModel _addIodds;

    private bool _ioddsInitiallyLoaded;

    public ItemSelectorBuilder(IEventAggregator eventAggregator, IIoddManager ioddManager, IPageManager pageManager)
    {
        _eventAggregator = eventAggregator ?? throw new ArgumentNullException(nameof(eventAggregator));
        _ioddManager = ioddManager ?? throw new ArgumentNullException(nameof(ioddManager));
        _pageManager = pageManager;

        _eventAggregator.SubscribeOnUIThread(this);

        ItemSelector = new ItemSelectorViewModel(eventAggregator, SearchWatermarkText);

        // Placeholder root that ClearItems in CreateOverviewNode removes when the tree is built.
        ItemSelector.AddRootItem(new ItemSelectorStringViewModel(null, "Loading IODDs ..."));
        ItemSelector.ShowFilterBox = true;

        _stringComparer = new ExcludableItemComparer<string>();

        // Covers a manager that finished loading before this builder existed; the flag in
        // InitializeIoddTree keeps a later loaded event from building a second time.
        if (_ioddManager.HasLoaded)
        {
            InitializeIoddTree();
        }
    }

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

    public Task HandleAsync(IoddsCacheLoadedEvent message, CancellationToken cancellationToken)
    {
        Handle(message);
        return Task.CompletedTask;
    }

    public Task HandleAsync(IoddsForVendorRemovedEvent message, CancellationToken cancellationToken)
    {
        Handle(message);
        return Task.CompletedTask;
    }

    public Task HandleAsync(IoddsLoadedEvent message, CancellationToken cancellationToken)
    {
        Handle(message);
        return Task.CompletedTask;
    }

    public Task HandleAsync(IoddsRemovedEvent message, CancellationToken cancellationToken)
    {
        Handle(message);
        return Task.CompletedTask;
    }

    public Task HandleAsync(SelectIoddEvent message, CancellationToken cancellationToken)
    {
        Handle(message);
        return Task.CompletedTask;
    }

    public void Handle(IoddAddedEvent message)
    {
        AddIodd(message.Iodd);
    }

    public void Handle(IoddRemovedEvent message)
    {
        RemoveIodd(message.Iodd);
    }

    public void Handle(IoddsAddedEvent message)
    {
        // Apply runs AddIodd per element, so a batch is handled as a sequence of single additions.
        message.Iodds.Apply(AddIodd);
    }

    public void Handle(IoddsRemovedEvent message)
    {
        message.Iodds.Apply(RemoveIodd);
    }

    public void Handle(IoddsCacheLoadedEvent message)
    {
        // Both load events lead to the same one-time build, and whichever arrives first does it.
        InitializeIoddTree();
    }

    public void Handle(IoddsForVendorRemovedEvent message)
    {
        RemoveIodds(message.VendorId);
    }

    public void Handle(IoddsLoadedEvent message)
    {
        InitializeIoddTree();
    }

    public void Handle(SelectIoddEvent message)
    {
        // Null when the vendor or the device is not in the tree.
        var toSelect = FindSelectorItemByIodd(message.Iodd);

        //set filter text to the device name to prevent item deselection because of search filter
        if (ItemSelector is ItemSelectorViewModel s)
        {
            // Only device entries change the filter; a null DeviceName sets it to an empty string.
            if (toSelect is IoddEntryViewModel i)
            {
                s.FilterText = i.IoddIndexInfo.DeviceName ?? "";
            }
        }

        ItemSelector.SelectItem(toSelect);
    }

    /// <summary>
    /// Null until the tree has been built, because _addIodds is assigned only in
    /// CreateOverviewNode.
    /// </summary>
    public override IItemSelectorItemViewModel GetDefaultItem()
    {
        return _addIodds;
    }

    private IItemSelectorItemViewModel FindSelectorItemByIodd(Iodd iodd)
    {
        // Matches the vendor first, then the device ID within it; two entries with the same vendor
        // and device ID resolve to the first one.
        var vendorSelectorItemVm = ItemSelector.Items.OfType<VendorNodeViewModel>().FirstOrDefault(v => v.VendorId == iodd?.VendorId);

        if (vendorSelectorItemVm == null)
        {
            return null;
        }

        var iteratedChildren = vendorSelectorItemVm.Children;

        if (iteratedChildren == null)
        {
            return null;
        }

        return iteratedChildren.OfType<IoddEntryViewModel>().FirstOrDefault(c => c.IoddIndexInfo.DeviceId == iodd.DeviceId);
    }

    private void BuildTree()
    {
        // Clears the selector first, so every build replaces all existing roots, including the
        // loading placeholder.
        CreateOverviewNode();

        // Vendors are appended in name order here; vendors added later by AddIodd go through
        // SortedInsert keyed on Text instead.
        var vendorInfos = _ioddManager.GetVendorInfos().OrderBy(x => x.Name);

        foreach (var vendorInfo in vendorInfos)
        {
            var vendor = new VendorNodeViewModel(vendorInfo, _ioddManager);

            ItemSelector.AddRootItem(vendor);
            // Each vendor node starts collapsed.
            vendor.IsExpanded = false;
        }
    }

    private void CreateOverviewNode()
    {
        ItemSelector.ClearItems();
        _addIodds = new AddIoddsViewModel(_ioddManager, "Import new IODDs", true, TreeIconButtonAction, typeof(AddIoddsPage), _pageManager);

        _stringComparer.AddExclusion("Import new IODDs", ComparisonResult.Smaller);

        ItemSelector.AddRootItem(_addIodds);
    }

    /// <summary>
    /// Click handler for the import node's button. It selects the node, then publishes a
    /// SelectPageMessage for the first page of that node whose runtime type equals type; if none
    /// matches, nothing is published.
    /// </summary>
    private Task TreeIconButtonAction(ItemSelectorStringButtonViewModel itemSelectorVm, Type type)
    {
        ItemSelector.SelectItem(itemSelectorVm);

        var pages = _pageManager.GetPagesForItem(itemSelectorVm);
        foreach (var page in pages.Where(p => p.GetType() == type))
        {
            return _eventAggregator.PublishOnCurrentThreadAsync(new SelectPageMessage(page));
        }

        return Task.CompletedTask;
    }

    private void InitializeIoddTree()
    {
        lock (LockObject)
        {
            // Keeps the build to at most once per instance, even when both the cache-loaded and
            // the loaded event arrive.
            if (_ioddsInitiallyLoaded)
            {
                return;
            }

            BuildTree();
            _ioddsInitiallyLoaded = true;
        }
    }

    private void AddIodd(Iodd iodd)
    {
        // Vendor nodes are matched by VendorId; a missing vendor gets a node with an empty index
        // dictionary that is sorted into place, and the device is then added through the node in
        // either case.
        var vendor = ItemSelector.Items.OfType<VendorNodeViewModel>().FirstOrDefault(i => i.VendorId == iodd.VendorId);

        if (vendor == null)
        {
            var vendorInfo = new VendorInfo(iodd.VendorId, iodd.VendorName, iodd.VendorLogo, iodd.VendorUrl, new Dictionary<int, IoddIndexInfo>(), iodd.VendorText);
            vendor = new VendorNodeViewModel(vendorInfo, _ioddManager);

            ItemSelector.Items.SortedInsert(vendor, x => x.Text, _stringComparer);
        }

        vendor.AddIodd(iodd);
    }

    private void RemoveIodds(int vendorId)
    {
        var vendor = ItemSelector.Items.OfType<VendorNodeViewModel>().FirstOrDefault(i => i.VendorId == vendorId);

        if (vendor != null)
        {
            ItemSelector.Items.Remove(vendor);
        }

        // Runs even when no node matched, so the import node is selected after every vendor
        // removal event.
        ItemSelector.SelectItem(_addIodds);
    }

    private void RemoveIodd(Iodd iodd)
    {
        var vendor = ItemSelector.Items.OfType<VendorNodeViewModel>().FirstOrDefault(i => i.VendorId == iodd.VendorId);

        vendor?.RemoveIodd(iodd);

        // With no matching vendor the comparison is null == 0, which is false, so the tree and the
        // selection stay unchanged.
        if (vendor?.Children.Count == 0)
        {
            ItemSelector.Items.Remove(vendor);
            ItemSelector.SelectItem(_addIodds);
        }
    }
}
