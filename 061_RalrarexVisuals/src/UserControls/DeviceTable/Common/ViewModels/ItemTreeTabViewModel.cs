/*
 * Wraps a composite item so it can act as a tab of the device table. Every member either forwards
 * to the wrapped composite or returns a fixed value. Optional capabilities are probed with casts
 * and fall back to defaults when the wrapped object lacks them: false for the expand flags, true
 * for visibility, an empty Columns collection and the default MenuTreeType. Property changes
 * raised by the wrapped composite are re-raised under the same name, so bindings made against the
 * tab refresh as if they were bound to the composite.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Input;
using Ralrarex.Common.Devices.DeviceMenu;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.Utils;
using Ralrarex.Visuals.UserControls.DeviceTable.Common.Editors;
using Ralrarex.Visuals.UserControls.DeviceTable.Common.Ranges;
using Ralrarex.Visuals.UserControls.ViewModels;
using Caliburn.Micro;

namespace Ralrarex.Visuals.UserControls.DeviceTable.Common.ViewModels;

public class ItemTreeTabViewModel : PropertyChangedBase, IDeviceTableTabViewModel, ICompositeItemViewModel, IDefineColumns, IRootExpandable, IHaveDynamicVisibility, IHaveMenuTreeType
{
    private readonly ICompositeItemViewModel? _wrappedComposite;

    public ValueViewModel ValueEditor { get; } = new NoValueEditorViewModel();

    public ItemTreeTabViewModel(ICompositeItemViewModel? wrappedComposite)
    {
        _wrappedComposite = wrappedComposite;
        _wrappedComposite.PropertyChanged += WrappedCompositePropertyChanged;
    }

    public string DisplayName => _wrappedComposite?.Name;
    public string Name => _wrappedComposite!.Name;
    public Type? Type => _wrappedComposite!.Type;
    public IEnumerable<ContextMenuItemViewModel>? ContextMenu => _wrappedComposite!.ContextMenu;

    public bool IsExpanded
    {
        get => _wrappedComposite!.IsExpanded;
        set => _wrappedComposite!.IsExpanded = value;
    }

    public IItemViewModel? SelectedItem
    {
        get => _wrappedComposite!.SelectedItem;
        set => _wrappedComposite!.SelectedItem = value;
    }

    public ReadOnlyObservableCollection<IItemViewModel> Children => _wrappedComposite?.Children;
    public ReadOnlyObservableCollection<IItemViewModel> VisibleChildren => _wrappedComposite?.VisibleChildren;
    public IItemViewModel Parent => _wrappedComposite!.Parent;
    /// <summary>
    /// When the wrapped item defines no columns, each read returns a new empty collection, so items
    /// added to it are not kept.
    /// </summary>
    public ObservableCollection<Column> Columns => (_wrappedComposite as IDefineColumns)?.Columns ?? [];
    public ICommand ExpandCollapseAll => (_wrappedComposite as IRootExpandable)?.ExpandCollapseAll;

    public bool ExpandCollapseButtonNecessary
    {
        get => (_wrappedComposite as IRootExpandable)?.ExpandCollapseButtonNecessary ?? false;
        // The value reaches the wrapped object only when it implements IRootExpandable; otherwise
        // the assignment has no effect.
        set => (_wrappedComposite as IRootExpandable)?.Do(x => x.ExpandCollapseButtonNecessary = value);
    }

    public bool IsAllExpanded
    {
        get => (_wrappedComposite as IRootExpandable)?.IsAllExpanded ?? false;
        set => (_wrappedComposite as IRootExpandable)?.Do(x => x.IsAllExpanded = value);
    }

    /// <summary>
    /// A wrapped item that exposes no visibility counts as visible, so its tab is shown.
    /// </summary>
    public bool IsVisible => (_wrappedComposite as IHaveVisibility)?.IsVisible ?? true;
    public bool Downloading => false;
    public string Access => string.Empty;
    public string Description => string.Empty;
    public RangeInfo RangeInfo => new UnknownRangeInfo();

    public MenuTreeType MenuTreeType
    {
        get => (_wrappedComposite as IHaveMenuTreeType)?.MenuTreeType ?? default;
        set => (_wrappedComposite as IHaveMenuTreeType)?.Do(x => x.MenuTreeType = value);
    }

    public void Expand()
    {
        _wrappedComposite.Expand();
    }

    public void Collapse()
    {
        _wrappedComposite.Collapse();
    }

    private void WrappedCompositePropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        // Re-raising the same property name relies on this class exposing matching members, such
        // as IsExpanded and IsAllExpanded, that read through to the wrapped composite.
        NotifyOfPropertyChange(e.PropertyName);
    }
}
