/*
 * Common base for tree items: it supplies the name, the runtime type and a context menu that
 * subclasses extend by overriding BuildContextMenu.
 */
using System.ComponentModel;
using Ralrarex.Visuals.UserControls.ViewModels;
using Caliburn.Micro;

namespace Ralrarex.Visuals.UserControls.DeviceTable.Common.ViewModels;

public abstract class ItemViewModelBase : PropertyChangedBase, IItemViewModel
{
    public string Name { get; protected set; } = null!;

    public Type Type => base.GetType();

    /// <summary>
    /// The menu is rebuilt on every read, so entries always reflect current state such as expansion
    /// or pinning.
    /// </summary>
    public IEnumerable<ContextMenuItemViewModel> ContextMenu => BuildContextMenu();

    public string DisplayName => Name;

    public virtual bool ShowParentName { get; set; }

    public string? ParentName { get; protected set; }

    public virtual Screen? InfoViewModel => null;

    protected virtual List<ContextMenuItemViewModel> BuildContextMenu() => [];
}
