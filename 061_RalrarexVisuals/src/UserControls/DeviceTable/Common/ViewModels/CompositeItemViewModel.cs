/*
 * A tree node of the device table that owns child item view models, builds them lazily from
 * GenerateChildren, and keeps a filtered, order-preserving VisibleChildren list in step with
 * Children and with each child's IsVisible. Changes to the child collection and child visibility
 * events both feed the same order map, so hidden children come back at their original position.
 * Expanding and collapsing recurse through visible composite children, and expanding state is
 * summarised upward to the top of the tree in IsAllExpanded. Reading and writing device values
 * walk the visible subtree, with reading repeated for children that become visible as a result of
 * earlier reads.
 */
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.IO;
using System.Windows.Input;
using Ralrarex.Common.Communication.Commands;
using Ralrarex.Common.Devices.DeviceMenu;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.Logging;
using Ralrarex.Common.Utils;
using Ralrarex.Visuals.UserControls.DeviceTable.Common.Editors;
using Ralrarex.Visuals.UserControls.DeviceTable.Common.Ranges;
using Ralrarex.Visuals.UserControls.ViewModels;
using Caliburn.Micro;
using MoreLinq;

namespace Ralrarex.Visuals.UserControls.DeviceTable.Common.ViewModels;

public abstract class CompositeItemViewModel : ItemViewModelBase, ICompositeItemViewModel, IDisposable, IHaveMenuTreeType, IDefineColumns, IRootExpandable
{
    private static readonly ILogger Logger = Logger<CompositeItemViewModel>.Create();

    /// <summary>
    /// Null until first access of ChildrenInternal or VisibleChildrenInternal; both are created
    /// together in InitializeChildren.
    /// </summary>
    private RangeObservableCollection<IItemViewModel>? _childrenInternal;
    /// <summary>
    /// Maps each child to its index in the full child list. It is rebuilt on every collection
    /// change and used as the sort key when inserting into the visible list.
    /// </summary>
    private Dictionary<IItemViewModel, int>? _childrenOrderDict = null;
    private bool _expandCollapseButtonNecessary;
    private bool _isAllExpanded = true;
    private bool _isExpanded = true;
    private IItemViewModel? _selectedItem;
    private RangeObservableCollection<IItemViewModel>? _visibleChildrenInternal;

    protected CompositeItemViewModel(string name, IItemViewModel? parent = null)
    {
        Name = name;
        Parent = parent;

        if (Parent != null)
        {
            // Any composite created under a parent switches on the expand/collapse-all button of
            // the tree's root, because the tree then has more than one level.
            UpdateExpandCollapseButtonNecessary();
        }

        // Toggles the whole tree: if everything is currently expanded it collapses, otherwise it
        // expands, including when only some nodes are collapsed.
        ExpandCollapseAll = new DelegateCommand(() =>
        {
            if (IsAllExpanded)
            {
                Collapse();
            }
            else
            {
                Expand();
            }
        });
    }

    public ValueViewModel ValueEditor { get; } = new NoValueEditorViewModel();

    public ObservableCollection<Column> Columns { get; } = [];

    public IItemViewModel? Parent { get; }

    public virtual bool IsPinningInfoVisible => false;

    public ICommand ExpandCollapseAll { get; }

    public bool ExpandCollapseButtonNecessary
    {
        get => _expandCollapseButtonNecessary;
        set
        {
            _expandCollapseButtonNecessary = value;
            NotifyOfPropertyChange(() => ExpandCollapseButtonNecessary);
        }
    }

    public bool IsAllExpanded
    {
        get => _isAllExpanded;
        set
        {
            _isAllExpanded = value;
            NotifyOfPropertyChange(() => IsAllExpanded);
        }
    }

    public IItemViewModel? SelectedItem
    {
        get => _selectedItem;
        set
        {
            if (Equals(value, _selectedItem))
            {
                return;
            }

            _selectedItem = value;
            NotifyOfPropertyChange(() => SelectedItem);
        }
    }

    public bool Downloading => false;

    public string Access => string.Empty;

    public string Description => string.Empty;

    public RangeInfo RangeInfo => new UnknownRangeInfo();

    public bool IsExpanded
    {
        get => _isExpanded;
        set
        {
            if (value == _isExpanded)
            {
                return;
            }

            _isExpanded = value;
            // Runs before the notifications so the root's IsAllExpanded reflects this change.
            // ContextMenu is re-notified because its entry switches between Expand and Collapse.
            UpdateIsAllExpanded();
            NotifyOfPropertyChange(() => IsExpanded);
            NotifyOfPropertyChange(() => ContextMenu);
        }
    }

    private RangeObservableCollection<IItemViewModel> ChildrenInternal
    {
        // Reading either internal list is what triggers child generation, so GenerateChildren
        // overrides run on first use and not in the constructor.
        get
        {
            if (_childrenInternal == null)
            {
                InitializeChildren();
            }

            return _childrenInternal!;
        }
    }

    /// <summary>
    /// A new read-only wrapper is returned on each read, but it wraps the same underlying
    /// collection, so change notifications still reach bindings.
    /// </summary>
    public ReadOnlyObservableCollection<IItemViewModel> Children => new(ChildrenInternal);

    private RangeObservableCollection<IItemViewModel> VisibleChildrenInternal
    {
        get
        {
            if (_visibleChildrenInternal == null)
            {
                InitializeChildren();
            }

            return _visibleChildrenInternal!;
        }
    }

    public ReadOnlyObservableCollection<IItemViewModel> VisibleChildren => new(VisibleChildrenInternal);

    public MenuTreeType MenuTreeType { get; set; }

    public void Collapse()
    {
        IsExpanded = false;
        // Only visible composite children are recursed into; hidden ones keep their state. The
        // array snapshot guards against the visible list changing while children update.
        var visibleComposites = VisibleChildren.OfType<ICompositeItemViewModel>().ToArray();
        foreach (var composite in visibleComposites)
        {
            composite.Collapse();
        }
    }

    public void Expand()
    {
        IsExpanded = true;
        var visibleComposites = VisibleChildren.OfType<ICompositeItemViewModel>().ToArray();
        foreach (var composite in visibleComposites)
        {
            composite.Expand();
        }
    }

    public virtual void Dispose()
    {
        // Children that were never generated are not created just to be disposed.
        if (_childrenInternal != null)
        {
            _childrenInternal.CollectionChanged -= ChildrenInternalCollectionChanged;
            _childrenInternal.OfType<IHaveDynamicVisibility>().Apply(c => c.PropertyChanged -= HandleChildVisibilityChanged);
            _childrenInternal.OfType<IDisposable>().Apply(c => c.Dispose());
        }
    }

    public virtual async Task ReadFromDeviceAsync()
    {
        // Children hidden before the first pass are remembered so they can be read later if
        // reading the visible ones makes them visible.
        var invisibleChildren = new HashSet<IItemViewModel>(Children.Except(VisibleChildren));
        Queue<IItemViewModel> childrenToReadQueue = new(VisibleChildren);

        // Each pass reads the queued children, then queues any remembered hidden child that is now
        // visible and drops it from the hidden set. The loop ends after a pass that reveals
        // nothing new.
        while (childrenToReadQueue.Any())
        {
            foreach (var child in childrenToReadQueue.DequeueAll())
            {
                if (child is IParameterViewModel parameter)
                {
                    await parameter.UpdateAsync();
                }
                else if (child is CompositeItemViewModel composite)
                {
                    await composite.ReadFromDeviceAsync();
                }
            }

            var showableChildren = invisibleChildren
                .Where(x => x is IHaveDynamicVisibility { IsVisible: true })
                .ToArray();
            foreach (var showableChild in showableChildren)
            {
                childrenToReadQueue.Enqueue(showableChild);
                invisibleChildren.Remove(showableChild);
            }
        }
    }

    public void WriteToDevice()
    {
        // Parameters of this node are downloaded before descending into nested composites; hidden
        // children are neither downloaded nor descended into.
        var parameterChildren = VisibleChildren.OfType<IParameterViewModel>().ToArray();
        var compositeChildren = VisibleChildren.OfType<CompositeItemViewModel>().ToArray();

        foreach (var parameter in parameterChildren)
        {
            parameter.Download();
        }

        foreach (var composite in compositeChildren)
        {
            composite.WriteToDevice();
        }
    }

    protected override List<ContextMenuItemViewModel> BuildContextMenu()
    {
        var contextMenu = base.BuildContextMenu();
        if (IsExpanded)
        {
            contextMenu.Add(new ContextMenuItemViewModel("Collapse", Collapse));
        }
        else
        {
            contextMenu.Add(new ContextMenuItemViewModel("Expand", Expand));
        }

        return contextMenu;
    }

    protected virtual IEnumerable<IItemViewModel> GenerateChildren()
    {
        return [];
    }

    protected void AddChildren(IEnumerable<IItemViewModel> items)
    {
        // Goes through ChildrenInternal so the generated children exist first; the range change
        // then updates the visible list through ChildrenInternalCollectionChanged.
        ChildrenInternal.AddRange(items);
    }

    protected void RemoveChildren(IEnumerable<IItemViewModel> items)
    {
        ChildrenInternal.RemoveRange(items);
    }

    private void InitializeChildren()
    {
        _childrenInternal = [];
        _visibleChildrenInternal = [];
        // The handler is attached before the first AddRange so the initial children also populate
        // the visible list and get their visibility subscriptions.
        _childrenInternal.CollectionChanged += ChildrenInternalCollectionChanged;
        _childrenInternal.AddRange(GetChildren());
    }

    private IItemViewModel[] GetChildren()
    {
        var x = GenerateChildren().ToArray();
        // Each parameter child decides once, at generation time, whether its parent's name should
        // be shown next to it.
        x.OfType<IParameterViewModel>().ForEach(x => x.ShowParentName = GetShowParentNameFlag(x));
        return x;
    }

    /// <summary>
    /// Example: with Name "Motor Settings", a ParentName of "motor" gives false because the
    /// upper-cased name contains it. "Diagnosis" gives true. An empty ParentName always gives
    /// false, and an empty Name with a non-empty ParentName gives true.
    /// </summary>
    private bool GetShowParentNameFlag(IParameterViewModel ioddItem)
    {
        if (string.IsNullOrEmpty(ioddItem.ParentName))
        {
            return false;
        }

        if (string.IsNullOrEmpty(Name))
        {
            return true;
        }

        var parentName = ioddItem.ParentName.Trim().ToUpperInvariant();
        var thisName = Name.Trim().ToUpperInvariant();

        return parentName != thisName && !thisName.Contains(parentName);
    }

    private void ChildrenInternalCollectionChanged(object? sender, NotifyCollectionChangedEventArgs e)
    {
        // Duplicates are rejected because the order map and the visible list use each child as a
        // key.
        if (ChildrenInternal!.Distinct().Count() != ChildrenInternal.Count)
        {
            throw new InvalidDataException("All children have to be unique!");
        }

        // Example: children [A, B, C] map to A=0, B=1, C=2. When B reappears it is inserted with
        // key 1, between A (0) and C (2).
        _childrenOrderDict = ChildrenInternal!.ToDictionary(x => x, x => ChildrenInternal.IndexOf(x));

        // Added means in Children but not in the visible list, which also covers children that are
        // currently hidden. Removed means still visible but no longer in Children.
        var addedChildren = ChildrenInternal!.Except(VisibleChildrenInternal).ToArray();
        var removedChildren = VisibleChildrenInternal.Except(ChildrenInternal).ToArray();

        addedChildren.OfType<IHaveDynamicVisibility>().Apply(x => x.PropertyChanged += HandleChildVisibilityChanged);
        removedChildren.OfType<IHaveDynamicVisibility>().Apply(x => x.PropertyChanged -= HandleChildVisibilityChanged);

        removedChildren.Apply(x => VisibleChildrenInternal!.Remove(x));
        // Children without dynamic visibility are always shown; others are inserted only when
        // currently visible, keyed by their position in Children.
        addedChildren
            .Where(c => c is not IHaveDynamicVisibility || ((IHaveDynamicVisibility)c).IsVisible)
            .Apply(c => VisibleChildrenInternal!.SortedInsert(c, x => _childrenOrderDict[x]));
    }

    private void HandleChildVisibilityChanged(object? sender, PropertyChangedEventArgs e)
    {
        // Ignores senders that are not tree items with dynamic visibility, and property changes
        // other than IsVisible.
        if (sender is not IItemViewModel item ||
            sender is not IHaveDynamicVisibility visibilityItem ||
            !e.PropertyName.Equals(nameof(IHaveDynamicVisibility.IsVisible)))
        {
            return;
        }

        // A child that is no longer in this group is detached rather than shown again.
        if (!_childrenOrderDict!.ContainsKey(item))
        {
            visibilityItem.PropertyChanged -= HandleChildVisibilityChanged;
            return;
        }

        if (visibilityItem.IsVisible)
        {
            // The check prevents a second copy when a child that is already shown reports
            // visibility again.
            var canAddChildBackToMenu = !VisibleChildrenInternal!.Contains(item);
            if (canAddChildBackToMenu)
            {
                VisibleChildrenInternal!.SortedInsert(item, x => _childrenOrderDict[x]);
            }
        }
        else if (VisibleChildrenInternal.Contains(item))
        {
            Logger.Debug($"Hiding {item.Name} in menu {Name}");
            VisibleChildrenInternal.Remove(item);
        }
    }

    private void UpdateIsAllExpanded()
    {
        // A node without a composite parent does not update any flag here.
        if (!(Parent is CompositeItemViewModel toplevelViewModel))
        {
            return;
        }

        // Walks up to the root; if an ancestor is not a CompositeItemViewModel the walk yields
        // null and nothing is updated.
        while (toplevelViewModel?.Parent != null)
        {
            toplevelViewModel = toplevelViewModel.Parent as CompositeItemViewModel;
        }

        if (toplevelViewModel == null || !toplevelViewModel.VisibleChildren.Any())
        {
            return;
        }

        // Only the root's direct visible composite children are checked; one collapsed child is
        // enough to clear IsAllExpanded.
        var allChildren = toplevelViewModel.VisibleChildren.OfType<ICompositeItemViewModel>().ToArray();
        foreach (var child in allChildren)
        {
            if (!child.IsExpanded)
            {
                toplevelViewModel.IsAllExpanded = false;
                return;
            }
        }

        toplevelViewModel.IsAllExpanded = true;
    }

    private void UpdateExpandCollapseButtonNecessary()
    {
        if (!(Parent is ICompositeItemViewModel topLevelViewModel))
        {
            return;
        }

        while (topLevelViewModel?.Parent != null)
        {
            topLevelViewModel = topLevelViewModel.Parent as CompositeItemViewModel;
        }

        // The root receives the flag only if it implements IRootExpandable; a null result from the
        // walk fails this test, so nothing is set.
        if (topLevelViewModel is IRootExpandable rootExpandable)
        {
            rootExpandable.ExpandCollapseButtonNecessary = true;
        }
    }
}
