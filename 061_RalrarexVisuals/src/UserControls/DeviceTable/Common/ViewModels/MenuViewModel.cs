/*
 * View model for one menu node in the device table tree. It builds its children through the table
 * item factory and offers read and write context actions when a device is present. While
 * generating its children it also asks the factory for an optimized record read. Once that
 * function exists, ReadFromDeviceAsync uses it in place of the base class read, so the read path
 * depends on GenerateChildren having run first. Context menu entries from the providers are added
 * after the device actions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.DeviceMenu;
using Ralrarex.Common.Interfaces;
using Ralrarex.Visuals.UserControls.ViewModels;
using Ralrarex.Visuals.Utils;

namespace Ralrarex.Visuals.UserControls.DeviceTable.Common.ViewModels
{
  /// <summary>
  /// Is the ViewModel associated with a IoDD <see cref="Menu"/> or <see cref="MenuRef"/>
  /// node in the Device Menu tree part of the Device Table UI component.
  /// </summary>
  public class MenuViewModel : ConditionalCompositeItemViewModel, IIdentity
  {
    private readonly IEnumerable<IDeviceTableContextItemProvider> _contextItemProviders;
    private readonly ITableItemFactory _factory;
    private readonly bool _hasDevice;
    private readonly IMenuItem _menu;
    /// <summary>
    /// Stays null until GenerateChildren runs and the factory supplies a function.
    /// </summary>
    private Func<Task> _optimizedRecordReadFunc;

    public MenuViewModel(IMenuItem menu, ITableItemFactory factory, IItemViewModel parent, bool hasDevice = true, IEnumerable<IDeviceTableContextItemProvider> contextItemProviders = null)
      : base(menu.Name, parent)
    {
      _menu = menu;
      _factory = factory;
      _hasDevice = hasDevice;
      _contextItemProviders = contextItemProviders ?? Array.Empty<IDeviceTableContextItemProvider>();
    }

    /// <summary>
    /// Builds a root node that has no parent and shows alternativeName in place of the menu name.
    /// </summary>
    public MenuViewModel(IMenuItem menu, ITableItemFactory factory, string alternativeName, bool hasDevice = true, IEnumerable<IDeviceTableContextItemProvider> contextItemProviders = null)
      : base(alternativeName, null)
    {
      _menu = menu;
      _factory = factory;
      _hasDevice = hasDevice;
      _contextItemProviders = contextItemProviders ?? Array.Empty<IDeviceTableContextItemProvider>();
    }

    /// <summary>
    /// Gets the menu item's name.
    /// </summary>
    public string Header => Name;

    /// <summary>
    /// Gets the unique ID for this ViewModel.
    /// </summary>
    public string UniqueId => _menu.UniqueId;

    /// <summary>
    /// Uses the single optimized read when one was set up, and otherwise falls back to the base
    /// behaviour.
    /// </summary>
    public override async Task ReadFromDeviceAsync()
    {
      if (_optimizedRecordReadFunc != null)
      {
        await _optimizedRecordReadFunc();
        return;
      }

      await base.ReadFromDeviceAsync();
    }

    protected override IEnumerable<IItemViewModel> GenerateChildren()
    {
      var children = new List<IItemViewModel>();
      foreach (var menuItem in _menu.Children)
      {
        // The factory may return zero, one or several view models for each menu item, and all of
        // them become children.
        foreach (var child in _factory.Create(menuItem, this)) children.Add(child);
      }

      // The optimized read is only recorded when the factory supports it for this menu; otherwise
      // the previous value is left unchanged.
      if (_factory.TryCreateOptimizedRecordRead(_menu, out var optimizedRead))
      {
        _optimizedRecordReadFunc = optimizedRead;
      }

      return children;
    }

    /// <summary>
    /// Read and Write entries appear only when a device is present. After them come whatever
    /// entries each provider returns for this menu.
    /// </summary>
    protected override List<ContextMenuItemViewModel> BuildContextMenu()
    {
      var contextMenuItems = base.BuildContextMenu();

      if (_hasDevice)
      {
        contextMenuItems.Add(new ContextMenuItemViewModel("Read from device", () => ReadFromDeviceAsync(), true));
        // Write is enabled only if a leaf below this node has local changes, as checked when the
        // menu is built.
        contextMenuItems.Add(new ContextMenuItemViewModel("Write to device", WriteToDevice, CheckIfChildrenHaveChanges()));
      }

      foreach (IDeviceTableContextItemProvider contextItemProvider in _contextItemProviders)
        contextMenuItems.AddRange(contextItemProvider.GetContextMenuItems(_menu));

      return contextMenuItems;
    }

    /// <summary>
    /// Looks at every leaf parameter below this node and returns true as soon as one editor is in
    /// the LocallyChanged state.
    /// </summary>
    private bool CheckIfChildrenHaveChanges()
    {
      return this
        .GetLeafItems()
        .OfType<IParameterViewModel>()
        .Any(x => x.ValueEditor.State == Editors.ItemState.LocallyChanged);
    }
  }
}
