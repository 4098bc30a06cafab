using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using Ralrarex.Common.Devices.DeviceMenu;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.Import.DataItem;
using Ralrarex.Common.Import.IoLink.DataItem;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.MetaData;
using Ralrarex.Common.Signals;
using Ralrarex.Common.Utils;
using Ralrarex.Visuals.UserControls.IoLink.ViewModels.Editors;
using Ralrarex.Visuals.UserControls.IoLink.VariableInfo;
using Ralrarex.Visuals.UserControls.ViewModels;
using Caliburn.Micro;
using Environment = System.Environment;

namespace Ralrarex.Visuals.UserControls.IoLink.ViewModels {
	/// <summary>
	/// A normal leaf item of the device's <see cref="IMenuItem"/> tree structure.
	/// Has a real value (not just read or write only as RECORD or ARRAY nodes!
	/// </summary>
	public class IoddParameterViewModel : IoddLeafItem, IIoddParameterViewModel, IIoddConditionalItemViewModel {
		private readonly IClipboard _clipboard;
		private readonly bool _hasDevice;
		private readonly IMenuItem _menuItem;
		private readonly Action _onDisposeAction;
		private readonly DataItemBase _parentItem;
		private IConditionHandler _conditionHandler;
		private bool _downloading;
		private bool _showParentName;
		private ValueViewModel _valueEditor;

		public IoddParameterViewModel(IMenuItem menuItem, ISensorVariable variable,
			IPinningContext pinningContext, ValueViewModel valueViewModel, RangeInfo rangeInfo,
			IClipboard clipboard, bool hasDevice = true, Action onDisposeAction = null) : base(pinningContext) {
			_menuItem = menuItem;
			Variable = variable;
			_clipboard = clipboard;
			_hasDevice = hasDevice;
			_onDisposeAction = onDisposeAction;

			// ParentName is null when the item's parent is not a DataItemBase, and ShowParentName
			// then always returns false.
			_parentItem = variable.Item.ParentItem as DataItemBase;
			Name = variable.Item.Name;
			ParentName = _parentItem?.Name;
			ValueEditor = valueViewModel;
			var unit = _menuItem.GetMetaDataValue<UnitMetaData, IUnit>();
			// The unit abbreviation is passed to the editor only when metadata defines one;
			// otherwise Unit stays empty.
			if (unit != null) {
				Unit = unit.Abbreviation;
				ValueEditor.Unit = Unit;
			}

			RangeInfo = rangeInfo;
		}

		public string Unit { get; } = string.Empty;

		public IConditionHandler ConditionHandler {
			get { return _conditionHandler; }
			set {
				// Unsubscribe
				if (_conditionHandler != null) {
					_conditionHandler.PropertyChanged -= OnConditionHandlerOnPropertyChanged;
				}

				// Any earlier handler is unsubscribed before the swap, so a replaced handler can
				// no longer raise IsVisible. A null value throws on subscribe.
				_conditionHandler = value;

				// Subscribe
				_conditionHandler.PropertyChanged += OnConditionHandlerOnPropertyChanged;
			}
		}

		/// <summary>
		/// Is item visible based on device's state.
		/// </summary>
		public virtual bool IsVisible => ConditionHandler == null || ConditionHandler.IsConditionFulfilled;

		/// <summary>
		/// The Id of this variable
		/// </summary>
		public string AutomationId => Variable.Id;

		/// <summary>
		/// True if this leaf item's name and description shall be prefixed by the name of the parent item, otherwise false.
		/// (e.g. for usability reasons we set it to true for an ISDU item that describes the low limit temperature:
		/// then the item's name will be 'Temperature' and the parent name 'Low Limit'.
		/// </summary>
		public override bool ShowParentName {
			get { return !string.IsNullOrEmpty(ParentName) && _showParentName; }
			set { _showParentName = value; }
		}

		public override Screen InfoViewModel => new IoddVariableInfoPopupViewModel(this);

		/// <summary>
		/// The variable that is shown in this leaf.
		/// </summary>
		public ISensorVariable Variable { get; }

		/// <summary>
		/// Gets the kind of range that is valid for this parameter.
		/// </summary>
		public RangeInfo RangeInfo { get; }

		/// <summary>
		/// Indicator specifying if a leaf item is read only, write only or read/write.
		/// </summary>
		public Access? Access => _menuItem.GetMetaDataValue<AccessMetaData, Access>();

		public string Value { get; set; }

		/// <summary>
		/// True if a value is being read from or written to the device, false otherwise.
		/// </summary>
		public bool Downloading {
			get { return _downloading; }
			set {
				_downloading = value;
				NotifyOfPropertyChange(() => Downloading);
			}
		}

		/// <summary>
		/// Gets the viewModel for a variable's value editor
		/// </summary>
		public ValueViewModel ValueEditor {
			get { return _valueEditor; }
			protected set {
				// The same handler is moved from the old editor to the new one, so State and
				// DisplayedValue changes are always taken from the current editor.
				if (ValueEditor != null) {
					ValueEditor.PropertyChanged -= ValueEditor_PropertyChanged;
				}

				Set(ref _valueEditor, value);

				if (ValueEditor != null) {
					ValueEditor.PropertyChanged += ValueEditor_PropertyChanged;
				}
			}
		}

		/// <summary>
		/// Get the description text of this Variable
		/// Sets it composed of StatusCode+Description+Detailed Device Status when being a Device Status Variable
		/// </summary>
		public string Description
		{
			get
			{
				if (Variable.IsDetailedDeviceStatus())
				{
					return Variable.GetDetailedDeviceStatusDescription();
				}
				return Item?.Description;
			}
		}

		/// <summary>
		/// Children are not supported in IoddLeafs.
		/// </summary>
		public IEnumerable<IIoddItem> Children { get; set; }

		public override string UniqueId => Variable != null ? Variable.Id : string.Empty;

		private bool IsPdiNode => _parentItem != null && _parentItem.Category == Category.PdIn;

		private bool IsPdoNode => _parentItem != null && _parentItem.Category == Category.PdOut;

		/// <summary>
		/// returns the IoLink <see cref="IDataItem"/> associated to this item.
		/// May be a <see cref="Import.IoLink.DataItem.Variable"/> or <see cref="BitItem"/>, where <see cref="BitItem"/>
		/// just redirects to it's parent <see cref="Import.IoLink.DataItem.Variable"/>.
		/// </summary>
		public IDataItem Item => _menuItem.GetMetaDataValue<DataItemMetaData, IDataItem>();

		/// <summary>
		/// Gets a collection of meta data
		/// </summary>
		public ICollection<IMetaData> MetaData => _menuItem.MetaData;

		/// <summary>
		/// Releases the resources of this node.
		/// </summary>
		public void Dispose() {
			// This runs before the null-conditional on the next line, so the event unsubscribe
			// requires a non-null ValueEditor.
			ValueEditor.PropertyChanged -= ValueEditor_PropertyChanged;
			ValueEditor?.Dispose();
			ConditionHandler?.Do(x => { x.PropertyChanged -= OnConditionHandlerOnPropertyChanged; });
			_onDisposeAction?.Invoke();
		}

		public Task UpdateAsync() {
			return ReadFromDeviceAsync();
		}

		public void Download() {
			WriteToDevice();
		}

		/// <summary>
		/// Reads the current state of the variable from the device.
		/// </summary>
		public async Task ReadFromDeviceAsync() {
			// The device read runs on a worker thread. The editor and context menu are updated
			// after the await, on the captured context.
			await Task.Run(() => Variable.ReadFromDevice());
			ValueEditor.UpdateFromVariable();
			NotifyOfPropertyChange(() => ContextMenu);
		}

		/// <summary>
		/// Writes the current state of the value control to the device.
		/// </summary>
		public void WriteToDevice() {
			// Only editable editors write. Downloading is set only around the synchronous write,
			// and an exception leaves it true.
			if (ValueEditor is ValueEditorViewModel editor) {
				Downloading = true;
				editor.Apply();
				Variable.WriteToDevice();
				Downloading = false;
			}
			NotifyOfPropertyChange(() => ContextMenu);
		}

		public void Undo() {
			if (ValueEditor is ValueEditorViewModel editor) {
				editor.Undo();
			}
			NotifyOfPropertyChange(() => ContextMenu);
		}

		/// <summary>
		/// Loads the defined default value from variable (if defined).
		/// </summary>
		public void LoadDefaultValue() {
			var defaultValue = Variable.GetDefaultValue();

			if (defaultValue != null) {
				ValueEditor.DisplayedValue = defaultValue.ToString();
				NotifyOfPropertyChange(() => ContextMenu);
			}
		}

		/// <summary>
		/// Defines the context menu of this variable.
		/// </summary>
		protected override List<ContextMenuItemViewModel> BuildContextMenu() {
			var items = base.BuildContextMenu();

			// Process data in items only offer copying; read, write and default actions are not
			// added.
			if (IsPdiNode) {
				items.Add(new ContextMenuItemViewModel("Copy value to clipboard", CopyValueToClipboard));
				return items;
			}

			// Without a connected device, only the base menu items are shown.
			if (!_hasDevice) {
				return items;
			}

			// Process data out items cannot be read back, but they can still be written and
			// copied.
			if (!IsPdoNode) {
				items.Add(new ContextMenuItemViewModel("Read from device", () => ReadFromDeviceAsync()));
			}
			// The write entry is always listed, but it is enabled only when the editor holds a
			// local change not yet written.
			if (ValueEditor.State == ItemState.LocallyChanged) {
				items.Add(new ContextMenuItemViewModel("Write to device", WriteToDevice));
			} else {
				items.Add(new ContextMenuItemViewModel("Write to device", WriteToDevice, false));
			}

			if (IsPdoNode) {
				items.Add(new ContextMenuItemViewModel($"Copy value to clipboard", CopyValueToClipboard));
				return items;
			}

			if (Variable.IsWritable) {
				var defaultValue = Variable.GetDefaultValue();
				if (defaultValue != null) {
					// Numeric defaults are shown in base 10. A label longer than 10 characters is
					// cut to 10 plus "...", so a default of 1234567890123 is shown as
					// [1234567890...].
					string valueAsString = defaultValue.IsNumericValue() ? defaultValue.ToNumberString(null, 10) : defaultValue.ToString();
					if (valueAsString.Length > 10) {
						valueAsString = valueAsString.Substring(0, 10) + "...";
					}

					items.Add(new ContextMenuItemViewModel($"Load default value [{valueAsString}]", LoadDefaultValue));
				}
			}
			items.Add(new ContextMenuItemViewModel($"Copy value to clipboard", CopyValueToClipboard));

			return items;
		}

		private void OnConditionHandlerOnPropertyChanged(object sender, PropertyChangedEventArgs e) {
			if (e.PropertyName == nameof(IConditionHandler.IsConditionFulfilled)) {
				NotifyOfPropertyChange(nameof(IsVisible));
			}
		}

		private void CopyValueToClipboard() {
			if (ValueEditor == null) {
				return;
			}

			_clipboard.SetText(ValueEditor.FormatValueForClipboard());
		}

		private void ValueEditor_PropertyChanged(object sender, PropertyChangedEventArgs e) {
			// The menu depends on the editor State, which enables the write entry, so it is
			// rebuilt when State changes. The Description is refreshed on DisplayedValue because
			// device status descriptions depend on the value.
			if (e.PropertyName == nameof(ValueEditor.State)) {
				NotifyOfPropertyChange(() => ContextMenu);
			}

			if (e.PropertyName == nameof(ValueEditor.DisplayedValue)) {
				NotifyOfPropertyChange(() => Description);
			}
		}
	}
}
