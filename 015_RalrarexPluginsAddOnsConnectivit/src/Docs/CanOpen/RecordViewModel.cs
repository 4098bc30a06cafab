/*
 * Shows a CANopen record variable as a menu node whose children are its sub-variables. Each call
 * to GenerateChildren reads the record's current Value and builds a fresh editor and
 * CanOpenParameterViewModel for every sub-variable. The children therefore reflect the
 * sub-variables present at that time.
 */
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.DeviceMenu;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.Import.IoLink.DataItem;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.Utils;
using Ralrarex.Visuals.UserControls.CanOpen;
using Ralrarex.Visuals.UserControls.IoLink.ViewModels;
using Ralrarex.Visuals.UserControls.IoLink.ViewModels.Editors;
using Castle.Components.DictionaryAdapter;

namespace Ralrarex.Plugins.AddOns.Connectivity.Docs.CanOpen;

public class RecordViewModel : IoddNodeItemViewModel, IIdentity, IHaveDataItem
{
    private readonly IClipboard _clipboard;
    private readonly ISensorVariable<IEnumerable<ISensorVariable>> _variable;
    /// <summary>
    /// One editor factory per record, reused for every child.
    /// </summary>
    private readonly ValueEditorFactory _editorFactory = new ValueEditorFactory();

    public RecordViewModel(ISensorVariable<IEnumerable<ISensorVariable>> variable, IClipboard clipboard)
        : base(variable.Id)
    {
        this._variable = variable;
        this._clipboard = clipboard;
        this.Name = _variable.Item.Name;
    }

    protected override IEnumerable<IIoddItem> GenerateChildren()
    {
        var result = new EditableList<IIoddItem>();

        foreach (var subVariable in this._variable.Value)
        {
            var valueViewModel = _editorFactory.Create(subVariable);
            var menuItem = new MenuItem(subVariable.Item.Id, subVariable.Item.Name, MenuItemType.Value);
            menuItem.MetaData.Add(new DataItemMetaData(subVariable.Item));
            var rangeInfo = new UnknownRangeInfo();
            // No pinning context is given and the device is marked present.
            var parameterViewModel = new CanOpenParameterViewModel(menuItem, subVariable, null, valueViewModel, rangeInfo, _clipboard, true);
            result.Add(parameterViewModel);
        }

        return result;
    }

    /// <summary>
    /// Declared with new, so this name is returned only when the node is reached through a
    /// RecordViewModel reference.
    /// </summary>
    public new string Header => _variable.Item.Name;

    /// <summary>
    /// Name is set from the data item's name in the constructor, so this id equals that name.
    /// </summary>
    public string UniqueId => this.Name;

    public IDataItem Item => _variable.Item;
}
