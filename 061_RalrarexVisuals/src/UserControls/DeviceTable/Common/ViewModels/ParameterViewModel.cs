/*
 * View model for one parameter leaf in the device table tree. It wraps an ISensorVariable and its
 * value editor. Unit, scaling, access and the data item are read from the menu item's metadata.
 * The context menu it builds depends on whether the parent data item is process data in or out,
 * whether a device is present, the editor state, and whether the variable is writable. Changes in
 * the editor and in the condition handler are passed on as change notifications for ContextMenu,
 * Description and IsVisible, so the bound UI fetches those values again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.DeviceMenu;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.Import.DataItem;
using Ralrarex.Common.Import.IoLink.DataItem;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.MetaData;
using Ralrarex.Common.Signals;
using Ralrarex.Common.Utils;
using Ralrarex.Visuals.UserControls.DeviceTable.Common.Editors;
using Ralrarex.Visuals.UserControls.DeviceTable.Common.Ranges;
using Ralrarex.Visuals.UserControls.DeviceTable.IoLink.VariableInfo;
using Ralrarex.Visuals.UserControls.ViewModels;
using Caliburn.Micro;

namespace Ralrarex.Visuals.UserControls.DeviceTable.Common.ViewModels
{
  /// <summary>
  /// Is the ViewModel associated with a IoDD <see cref="Parameter"/> or <see cref="ParameterRef"/> node in the Device Menu tree part of the Device Table UI component.
  /// </summary>
  public class ParameterViewModel : LeafItemViewModelBase, IParameterViewModel, IHaveDataItem, IIdentity, IHaveValueEditor, IHaveMetaData, IPinnable
  {
    private readonly IClipboard _clipboard;
    private readonly IEnumerable<IDeviceTableContextItemProvider> _contextItemProviders;
    private readonly bool _hasDevice;
    private readonly IMenuItem _menuItem;
    private readonly IDataItem _parentItem;
    private readonly ScalingHandler _scalingHandler;
    private IConditionHandler _conditionHandler;
    private bool _downloading;
    private bool _showParentName;
    private ValueViewModel _valueEditor;

    /// <summary>
    /// Gets the unit suffix to be used after the parameter value.
    /// </summary>
    public string Unit { get; } = string.Empty;

    public ParameterViewModel(IMenuItem menuItem, ISensorVariable variable, IPinningContext pinningContext, ValueViewModel valueViewModel, RangeInfo rangeInfo, IClipboard clipboard,
      bool hasDevice = true, IEnumerable<IDeviceTableContextItemProvider> contextItemProviders = null)
      : base(pinningContext)
    {
      _menuItem = menuItem;
      Variable = variable;
      _clipboard = clipboard;
      _hasDevice = hasDevice;
      _contextItemProviders = contextItemProviders ?? Array.Empty<IDeviceTableContextItemProvider>();
      // variable.Item must not be null. Its ParentItem may be null, and then ParentName is null
      // and neither process data check matches.
      _parentItem = variable.Item.ParentItem;
      Name = GetName(menuItem, variable);
      ParentName = _parentItem?.Name;
      ValueEditor = valueViewModel;

      // With unit metadata present, the abbreviation is set both here and on the editor. Without
      // it, Unit stays an empty string.
      var unit = _menuItem.GetMetaDataValue<UnitMetaData, IUnit>();
      if (unit != null)
      {
        Unit = unit.Abbreviation;
        ValueEditor.Unit = Unit;
      }

      // The scaling handler is built only from scaling metadata. It is used only to scale the
      // default value for display.
      var scaling = _menuItem.GetMetaDataValue<ScalingMetaData, Scaling>();
      if (scaling != null)
      {
        _scalingHandler = new ScalingHandler(scaling.Gradient, scaling.Offset);
      }

      RangeInfo = rangeInfo;
    }

    /// <summary>
    /// Gets or sets the parameters condition handler.
    /// </summary>
    public IConditionHandler ConditionHandler
    {
      get => _conditionHandler;
      // Detaches from the previous handler so that only one subscription exists. The new value is
      // used without a null check, so it must not be null.
      set
      {
        if (_conditionHandler != null)
        {
          _conditionHandler.PropertyChanged -= OnConditionHandlerOnPropertyChanged;
        }

        _conditionHandler = value;
        _conditionHandler.PropertyChanged += OnConditionHandlerOnPropertyChanged;
      }
    }

    /// <summary>
    /// Gets a value indicating whether this item is either currently visible or not.
    /// </summary>
    public virtual bool IsVisible => ConditionHandler == null || ConditionHandler.IsConditionFulfilled;

    public string AutomationId => Variable.Id;

    public override bool ShowParentName
    {
      // Returns true only when the flag has been set and a non-empty parent name exists.
      get => !string.IsNullOrEmpty(ParentName) && _showParentName;
      set => _showParentName = value;
    }

    public override Screen InfoViewModel => new IoddVariableInfoPopupViewModel(this);

    public ISensorVariable Variable { get; }

    public RangeInfo RangeInfo { get; }

    public Access Access => _menuItem.GetMetaDataValue<AccessMetaData, Access>();

    public string Value { get; set; }

    public bool Downloading
    {
      get => _downloading;
      // Raises the change notification on every assignment, even when the value is unchanged.
      set
      {
        _downloading = value;
        NotifyOfPropertyChange(nameof(Downloading));
      }
    }

    public ValueViewModel ValueEditor
    {
      get => _valueEditor;
      // Detaches from the old editor before the swap and attaches to the new one after it, so
      // state changes keep reaching this view model.
      protected set
      {
        if (ValueEditor != null)
        {
          ValueEditor.PropertyChanged -= ValueEditor_PropertyChanged;
        }

        Set(ref _valueEditor, value);

        if (ValueEditor != null)
        {
          ValueEditor.PropertyChanged += ValueEditor_PropertyChanged;
        }
      }
    }

    public string Description
    {
      // Variables for detailed device status get a description computed from the variable. All
      // others use the data item's description, which is null when there is no data item.
      get
      {
        if (Variable.IsDetailedDeviceStatus())
        {
          return Variable.GetDetailedDeviceStatusDescription();
        }
        return Item?.Description;
      }
    }

    public IEnumerable<IItemViewModel> Children { get; set; }
    public override string UniqueId => Variable?.Id ?? string.Empty;

    /// <summary>
    /// True only when the parent data item's category is PdIn. A missing parent gives false.
    /// </summary>
    private bool IsPdiNode => _parentItem?.GetCategory() == Category.PdIn;

    private bool IsPdoNode => _parentItem?.GetCategory() == Category.PdOut;

    /// <summary>
    /// Looked up from the metadata on every access, not cached.
    /// </summary>
    public IDataItem Item => _menuItem.GetMetaDataValue<DataItemMetaData, IDataItem>();

    public ICollection<IMetaData> MetaData => _menuItem.MetaData;

    /// <summary>
    /// Dispose the class.
    /// </summary>
    public virtual void Dispose()
    {
      ValueEditor.PropertyChanged -= ValueEditor_PropertyChanged;
      ValueEditor?.Dispose();

      // Also disposes the range info and detaches from the condition handler, if one was set.
      RangeInfo?.Dispose();

      _conditionHandler?.Do(x => x.PropertyChanged -= OnConditionHandlerOnPropertyChanged);
    }

    /// <summary>
    /// Update the current value of this item.
    /// </summary>
    public Task UpdateAsync()
    {
      return ReadFromDeviceAsync();
    }

    /// <summary>
    /// Write this value to the IO-Master, so the contained <see cref="ValueEditor"/> will be passed to the device.
    /// </summary>
    public void Download()
    {
      WriteToDevice();
    }

    /// <summary>
    /// The device read runs on the thread pool. After it finishes, the editor is refreshed from the
    /// variable, and the ContextMenu notification lets the menu reflect the new editor state.
    /// </summary>
    public async Task ReadFromDeviceAsync()
    {
      await Task.Run(Variable.ReadFromDevice);
      ValueEditor.UpdateFromVariable();
      NotifyOfPropertyChange(nameof(ContextMenu));
    }

    /// <summary>
    /// Acts only on editable editors: Apply pushes the edited value into the variable, and then the
    /// variable is written. Downloading is true for the duration of both steps. Read-only editors
    /// skip straight to the menu notification.
    /// </summary>
    public void WriteToDevice()
    {
      if (ValueEditor is ValueEditorViewModel editor)
      {
        Downloading = true;
        editor.Apply();
        Variable.WriteToDevice();
        Downloading = false;
      }

      NotifyOfPropertyChange(nameof(ContextMenu));
    }

    public void Undo()
    {
      if (ValueEditor is ValueEditorViewModel editor) editor.Undo();
      NotifyOfPropertyChange(nameof(ContextMenu));
    }

    /// <summary>
    /// Only puts the scaled default into the editor's displayed text. Nothing is written to the
    /// device until a later WriteToDevice.
    /// </summary>
    public void LoadDefaultValue()
    {
      var value = GetScaledDefaultValue();
      if (value != null)
      {
        ValueEditor.DisplayedValue = value.ToString();
        NotifyOfPropertyChange(nameof(ContextMenu));
      }
    }

    /// <summary>
    /// The checks run in this order. A PdIn node gets only Copy and the provider entries. Without a
    /// device, only the provider entries are added. Any other node gets Read unless it is PdOut,
    /// followed by a Write entry that is enabled only in the LocallyChanged state. A PdOut node
    /// then ends with Copy and the provider entries. The rest also get the default value entry when
    /// they are writable, then Copy, a switch for each other display format, and the provider
    /// entries.
    /// </summary>
    protected override List<ContextMenuItemViewModel> BuildContextMenu()
    {
      var contextMenuItems = base.BuildContextMenu();

      if (IsPdiNode)
      {
        contextMenuItems.Add(new ContextMenuItemViewModel("Copy value to clipboard", CopyValueToClipboard, true));
        AppendProviderItems(contextMenuItems);
        return contextMenuItems;
      }

      if (!_hasDevice)
      {
        AppendProviderItems(contextMenuItems);
        return contextMenuItems;
      }

      if (!IsPdoNode)
      {
        contextMenuItems.Add(new ContextMenuItemViewModel("Read from device", () => ReadFromDeviceAsync(), true));
      }

      if (ValueEditor.State == ItemState.LocallyChanged)
      {
        contextMenuItems.Add(new ContextMenuItemViewModel("Write to device", WriteToDevice, true));
      }
      else
      {
        contextMenuItems.Add(new ContextMenuItemViewModel("Write to device", WriteToDevice, false));
      }

      if (IsPdoNode)
      {
        contextMenuItems.Add(new ContextMenuItemViewModel("Copy value to clipboard", CopyValueToClipboard, true));
        AppendProviderItems(contextMenuItems);
        return contextMenuItems;
      }

      if (Variable.IsWritable)
      {
        var defaultValue = GetScaledDefaultValue();
        if (defaultValue != null)
        {
          var defaultValueText = defaultValue.IsNumericValue()
            ? defaultValue.ToNumberString(null, 10)
            : defaultValue.ToString();
          // A default whose text is "12345678901234" is shown as "1234567890...".
          if (defaultValueText?.Length > 10)
          {
            defaultValueText = defaultValueText.Substring(0, 10) + "...";
          }

          contextMenuItems.Add(new ContextMenuItemViewModel($"Load default value [{defaultValueText}]", LoadDefaultValue, true));
        }
      }

      contextMenuItems.Add(new ContextMenuItemViewModel("Copy value to clipboard", CopyValueToClipboard, true));

      // Every available format except the selected one gets an entry, labelled with its type name
      // in lower case.
      foreach (var displayFormat in IEnumerableExtensions.Except(ValueEditor.AvailableFormats, new[] { ValueEditor.SelectedFormat }))
      {
        contextMenuItems.Add(new ContextMenuItemViewModel(
          $"Switch to {displayFormat.Type.ToString().ToLower()} display", () => ChangeDisplayFormat(displayFormat), true));
      }

      AppendProviderItems(contextMenuItems);

      return contextMenuItems;
    }

    private void AppendProviderItems(List<ContextMenuItemViewModel> contextMenu)
    {
      foreach (var contextItemProvider in _contextItemProviders)
        contextMenu.AddRange(contextItemProvider.GetContextMenuItems(_menuItem));
    }

    /// <summary>
    /// Returns null when the variable has no default. Otherwise it returns the scaled value, or the
    /// unscaled default when there is no scaling handler or scaling returns null.
    /// </summary>
    private object GetScaledDefaultValue()
    {
      var defaultValue = Variable.GetDefaultValue();

      if (defaultValue == null)
      {
        return null;
      }

      var scaledValue = _scalingHandler?.ScaleForDisplay(defaultValue);

      return scaledValue ?? defaultValue;
    }

    private void ChangeDisplayFormat(DisplayFormat format)
    {
      ValueEditor.SelectedFormat = format;
      NotifyOfPropertyChange(nameof(ContextMenu));
    }

    /// <summary>
    /// Only changes to IsConditionFulfilled matter, because IsVisible depends on nothing else from
    /// the handler.
    /// </summary>
    private void OnConditionHandlerOnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
      if (e.PropertyName == nameof(IConditionHandler.IsConditionFulfilled))
      {
        NotifyOfPropertyChange(nameof(IsVisible));
      }
    }

    private void CopyValueToClipboard()
    {
      if (ValueEditor == null)
      {
        return;
      }

      _clipboard.SetText(ValueEditor.FormatValueForClipboard());
    }

    /// <summary>
    /// A State change can enable or disable Write, so ContextMenu is refreshed. A change of
    /// DisplayedValue refreshes Description.
    /// </summary>
    private void ValueEditor_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
      if (e.PropertyName == nameof(ValueViewModel.State))
      {
        NotifyOfPropertyChange(nameof(ContextMenu));
      }

      if (e.PropertyName == nameof(ValueViewModel.DisplayedValue))
      {
        NotifyOfPropertyChange(nameof(Description));
      }
    }

    /// <summary>
    /// With the PdValid flag and a parent item present, the parent name is put in front: a parent
    /// "Input" and a menu item "Valid" give "Input.Valid". In every other case the plain menu name
    /// is used.
    /// </summary>
    private static string GetName(IMenuItem menuItem, ISensorVariable variable)
    {
      if (menuItem.SpecialBehavior.HasFlag(SpecialBehavior.PdValid))
      {
        var parent = variable.Item.ParentItem;

        if (parent != null)
        {
          return parent.Name + "." + menuItem.Name;
        }
      }

      return menuItem.Name;
    }
  }
}
