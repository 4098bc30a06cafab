/*
 * Shows a record-typed sensor variable as a tree node whose children are parameter rows, one per
 * variable in the record's value. For each child, GenerateChildren combines a read-only editor
 * from ValueEditorFactory with a value-type menu item that carries the child's data item and unit.
 * It adds a range from FlexRangeInfoHelper and passes all of these, with the shared clipboard and
 * device flag, to CanOpenParameterViewModel. The context menu adds a read-from-device action to
 * the base entries.
 */
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.Import.DataItem;
using Ralrarex.Common.Import.IoLink.DataItem;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.MetaData;
using Ralrarex.Common.Signals;
using Ralrarex.Common.Utils;
using Ralrarex.Visuals.UserControls.IoLink.ViewModels;
using Ralrarex.Visuals.UserControls.IoLink.ViewModels.Editors;
using Ralrarex.Visuals.UserControls.ViewModels;
using Castle.Components.DictionaryAdapter;
using System.Collections.Generic;

namespace Ralrarex.Visuals.UserControls.Flex
{
    public class FlexRecordViewModel : IoddNodeItemViewModel, IIdentity, IHaveDataItem
    {
        private readonly Common.Utils.IClipboard _clipboard;
        /// <summary>
        /// Passed unchanged to every child parameter view model; the constructor defaults it to
        /// true.
        /// </summary>
        private readonly bool _hasDevice;
        /// <summary>
        /// The record itself. Its Value is enumerated each time GenerateChildren runs, so the
        /// children reflect whatever the value holds at that moment.
        /// </summary>
        private readonly ISensorVariable<IEnumerable<ISensorVariable>> _variable;
        private readonly ValueEditorFactory _editorFactory = new ValueEditorFactory();

        public FlexRecordViewModel(
          ISensorVariable<IEnumerable<ISensorVariable>> variable,
          Common.Utils.IClipboard clipboard,
          bool hasDevice = true)
          : base(variable.Id, (IIoddItem)null, (string)null, false)
        {
            this._variable = variable;
            this._clipboard = clipboard;
            this._hasDevice = hasDevice;
            // The base constructor receives no name, so Name is taken from the data item here, and
            // UniqueId returns this Name.
            this.Name = this._variable.Item.Name;
        }

        public string Header
        {
            get
            {
                return this._variable.Item.Name;
            }
        }

        public string UniqueId
        {
            get
            {
                return this.Name;
            }
        }

        public IDataItem Item
        {
            get
            {
                return this._variable.Item;
            }
        }

        protected override IEnumerable<IIoddItem> GenerateChildren()
        {
            List<IIoddItem> iioddItemList = new EditableList<IIoddItem>();
            foreach (ISensorVariable variable in this._variable.Value)
            {
                // The editor is fixed to ReadOnly access and gets no scaling handler.
                Ralrarex.Visuals.UserControls.IoLink.ViewModels.Editors.ValueViewModel editor = this._editorFactory.Create(variable, (ScalingHandler)null, Ralrarex.Common.Import.DataItem.Access.ReadOnly, null);
                Ralrarex.Common.Devices.DeviceMenu.MenuItem resource = new Ralrarex.Common.Devices.DeviceMenu.MenuItem(variable.Item.Id, variable.Item.Name, Ralrarex.Common.Devices.DeviceMenu.MenuItemType.Value);
                resource.MetaData.Add(new Ralrarex.Common.Devices.DeviceMenu.DataItemMetaData(variable.Item));
                // The unit is read from the child's own metadata and wrapped in a new UnitMetaData
                // on the menu item.
                resource.MetaData.Add(new Ralrarex.Common.MetaData.UnitMetaData(variable.Item.GetValue<Ralrarex.Common.MetaData.UnitMetaData, Ralrarex.Common.Signals.IUnit>()));

                RangeInfo rangeInfo = FlexRangeInfoHelper.GetRangeInfo(variable);
                Ralrarex.Visuals.UserControls.CanOpen.CanOpenParameterViewModel canOpenParameterViewModel = new Ralrarex.Visuals.UserControls.CanOpen.CanOpenParameterViewModel(resource, variable, (IPinningContext)null, editor, rangeInfo, this._clipboard, this._hasDevice);
                iioddItemList.Add(canOpenParameterViewModel);
            }
            return iioddItemList;
        }

        protected override List<ContextMenuItemViewModel> BuildContextMenu()
        {
            List<ContextMenuItemViewModel> contextMenuItemViewModelList = base.BuildContextMenu();
            // Appended after the base entries, so it appears last in the menu.
            contextMenuItemViewModelList.Add(new ContextMenuItemViewModel("Read from device", (System.Action)(() => this.ReadFromDeviceAsync()), true));
            return contextMenuItemViewModelList;
        }
    }
}
