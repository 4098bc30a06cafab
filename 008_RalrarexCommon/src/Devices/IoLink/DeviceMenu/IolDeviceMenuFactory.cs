using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Ralrarex.Common.Devices.DeviceMenu;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.Import.DataItem;
using Ralrarex.Common.Import.IoLink;
using Ralrarex.Common.Import.IoLink.DataItem;
using Ralrarex.Common.Import.IoLink.Loader.V1_1_3;
using Ralrarex.Common.MetaData;
using Ralrarex.Common.Signals;
using Ralrarex.Common.Utils;
using MenuItem = Ralrarex.Common.Devices.DeviceMenu.MenuItem;

namespace Ralrarex.Common.Devices.IoLink.DeviceMenu;

/// <summary>
/// Builds the menus of a device. An IO-Link device's come from its IODD: each role's menu set
/// (observer, maintenance, specialist) gives its identification, parameter, observation and
/// diagnosis menus, each menu its variables, record items, buttons and sub menus (a sub menu with
/// its condition), with the access restriction, display format and scaling the menu gives them;
/// the process data give one root per layout (its condition), the process data item below
/// it. A device without an IODD gets one parameter menu of its variables and one process data
/// menu of its signals. A plugin's factory that is for the device (ISpecificDeviceMenuFactory)
/// builds its menu instead.
/// </summary>
public class IolDeviceMenuFactory : IIolDeviceMenuFactory
{
    private const string ParametersMenuName = "Parameters";
    private const string ProcessDataMenuName = "Process data";

    private readonly IEnumerable<ISpecificDeviceMenuFactory> _specificFactories;

    public IolDeviceMenuFactory(IEnumerable<ISpecificDeviceMenuFactory> specificFactories = null)
    {
        _specificFactories = specificFactories ?? Enumerable.Empty<ISpecificDeviceMenuFactory>();
    }

    public DeviceUserMenu CreateMenu(ISensor sensor)
    {
        var specificFactory = _specificFactories.FirstOrDefault(f => f.IsFor(sensor));
        if (specificFactory != null)
        {
            return specificFactory.CreateMenu(sensor);
        }

        return sensor is IIoLinkSensor { IoddExt.Iodd: { } iodd }
            ? CreateMenu(iodd)
            : CreateMenuFromVariables(sensor);
    }

    public DeviceUserMenu CreateMenu(Iodd iodd)
    {
        var userInterface = iodd.IoDevice.ProfileBody.DeviceFunction.UserInterface;
        var menus = (userInterface?.MenuCollection?.Menu).SaveIterate().ToDictionary(m => m.id);
        var menuSets = new Dictionary<string, ParameterMenu>();
        var roles = new[]
        {
            (MenuSet.Observer, userInterface?.ObserverRoleMenuSet),
            (MenuSet.Maintenance, userInterface?.MaintenanceRoleMenuSet),
            (MenuSet.Specialist, userInterface?.SpecialistRoleMenuSet)
        };

        foreach (var (menuSet, roleMenuSet) in roles.Where(r => r.Item2 != null))
        {
            var parameters = new[] { roleMenuSet.IdentificationMenu, roleMenuSet.ParameterMenu, roleMenuSet.ObservationMenu, roleMenuSet.DiagnosisMenu }
                .Where(r => r != null && menus.ContainsKey(r.menuId))
                .Select(r => CreateMenuGroup(iodd, menus[r.menuId], menus, new HashSet<string>()))
                .ToList();
            parameters.ForEach(p => p.MetaData.Add(new MenuTreeTypeMetaData(MenuTreeType.Default)));
            menuSets[menuSet.ToString().ToUpperInvariant()] = new ParameterMenu { Parameters = parameters };
        }

        var processDataRefs = (userInterface?.ProcessDataRefCollection).SaveIterate().ToDictionary(r => r.processDataId);
        var processData = (iodd.IoDevice.ProfileBody.DeviceFunction.ProcessDataCollection?.ProcessData).SaveIterate().ToList();
        var processDataIn = processData.Where(p => p.ProcessDataIn != null)
            .Select(p => CreateProcessDataRoot(iodd, p, p.ProcessDataIn, iodd.ProcessDataIn.Get(p.ProcessDataIn.id), processDataRefs))
            .ToArray();
        var processDataOut = processData.Where(p => p.ProcessDataOut != null)
            .Select(p => CreateProcessDataRoot(iodd, p, p.ProcessDataOut, iodd.ProcessDataOut.Get(p.ProcessDataOut.id), processDataRefs))
            .ToArray();

        var processDataMenu = CreateGroup("ProcessData", ProcessDataMenuName, MenuTreeType.ProcessData);
        foreach (var root in processDataIn.Concat(processDataOut))
        {
            processDataMenu.AddChild(root);
        }

        var defaultParameterMenu = menuSets.TryGetValue(nameof(MenuSet.Specialist).ToUpperInvariant(), out var specialist)
            ? specialist
            : menuSets.Values.FirstOrDefault() ?? new ParameterMenu();
        menuSets[nameof(MenuSet.VersionSpecific).ToUpperInvariant()] = defaultParameterMenu;
        menuSets[nameof(MenuSet.All).ToUpperInvariant()] = defaultParameterMenu;
        return new DeviceUserMenu
        {
            ProcessDataMenu = processDataMenu,
            ProcessDataIn = processDataIn,
            ProcessDataOut = processDataOut,
            DefaultParameterMenu = defaultParameterMenu,
            ParameterMenuSets = menuSets
        };
    }

    #region IODD menus

    /// <summary>
    /// A menu met again below itself adds nothing, so a menu that refers to itself ends.
    /// </summary>
    private MenuItem CreateMenuGroup(Iodd iodd, MenuT menu, IReadOnlyDictionary<string, MenuT> menus, ISet<string> visited)
    {
        var group = new MenuItem(menu.id, iodd.ReadValue(menu.Name));
        if (!visited.Add(menu.id))
        {
            return group;
        }

        foreach (var entry in menu.Items.SaveIterate())
        {
            var child = entry switch
            {
                UIMenuRefT menuRef when menus.TryGetValue(menuRef.menuId, out var subMenu) => CreateSubMenu(iodd, menuRef, subMenu, menus, visited),
                UIRecordItemRefT recordItemRef => CreateRecordItemValue(iodd, recordItemRef),
                UIVariableRefT variableRef => CreateVariableEntry(iodd, variableRef),
                _ => null
            };

            if (child != null)
            {
                group.AddChild(child);
            }
        }

        visited.Remove(menu.id);
        return group;
    }

    private MenuItem CreateSubMenu(Iodd iodd, UIMenuRefT menuRef, MenuT subMenu, IReadOnlyDictionary<string, MenuT> menus, ISet<string> visited)
    {
        var group = CreateMenuGroup(iodd, subMenu, menus, visited);
        if (menuRef.Condition is { } condition)
        {
            group.MetaData.Add(new ConditionMetaData(new ParameterValueCondition(condition.variableId, condition.subindex, condition.value)));
        }

        return group;
    }

    /// <summary>
    /// A variable is a button when the menu gives it one, a record when it is one (its items
    /// below it), else a value; null for a variable the IODD does not hold.
    /// </summary>
    private MenuItem CreateVariableEntry(Iodd iodd, UIVariableRefT variableRef)
    {
        var dataItem = iodd.Variables.Get(variableRef.variableId);
        if (dataItem == null)
        {
            return null;
        }

        if (variableRef.Button is { } button)
        {
            return CreateButton(iodd, variableRef, button, dataItem);
        }

        if (dataItem is RecordItem record)
        {
            var recordEntry = CreateDataItemEntry(record.Id, record.Name, MenuItemType.Record, record, variableRef);
            foreach (var item in record.Items)
            {
                recordEntry.AddChild(CreateDataItemEntry(item.Id, item.Name, MenuItemType.Value, item, null));
            }

            return recordEntry;
        }

        return CreateDataItemEntry(dataItem.Id, dataItem.Name, MenuItemType.Value, dataItem, variableRef);
    }

    private MenuItem CreateRecordItemValue(Iodd iodd, UIRecordItemRefT recordItemRef)
    {
        var item = (iodd.Variables.Get(recordItemRef.variableId) as RecordItem)?.Items
            .FirstOrDefault(i => i.GetSubIndex() == recordItemRef.subindex);
        return item == null ? null : CreateDataItemEntry(item.Id, item.Name, MenuItemType.Value, item, recordItemRef);
    }

    /// <summary>
    /// Writing the button value to the variable runs the command; a value the variable's value
    /// list does not name makes no button.
    /// </summary>
    private static MenuItem CreateButton(Iodd iodd, UIVariableRefT variableRef, ButtonT button, DataItemBase dataItem)
    {
        var singleValue = dataItem.ValueItems.FirstOrDefault(v => v.EqualsValue(button.buttonValue));
        if (singleValue == null)
        {
            return null;
        }

        var description = iodd.ReadValue(button.Description);
        var buttonEntry = new MenuItem($"{dataItem.Id}_{button.buttonValue}", dataItem.Name, MenuItemType.Command);
        buttonEntry.MetaData.Add(new DataItemMetaData(dataItem));
        buttonEntry.MetaData.Add(new CommandMetaData(new CommandInfo(variableRef.variableId, dataItem, singleValue, dataItem.Name,
            button.Description == null ? dataItem.Description : description)));
        return buttonEntry;
    }

    #endregion

    #region IODD process data

    /// <summary>
    /// The root of one process data layout: its condition, and the process data item below it
    /// with its size, its record items with their positions.
    /// </summary>
    private MenuItem CreateProcessDataRoot(Iodd iodd, ProcessDataT processData, ProcessDataItemT processDataItem, DataItemBase dataItem,
        IReadOnlyDictionary<string, ProcessDataRefT> processDataRefs)
    {
        var root = CreateGroup(processData.id, iodd.ReadValue(processDataItem.Name), MenuTreeType.ProcessData);
        if (processData.Condition is { } condition)
        {
            root.MetaData.Add(new ConditionMetaData(new ParameterValueCondition(condition.variableId, condition.subindex, condition.value)));
        }

        if (dataItem == null)
        {
            return root;
        }

        processDataRefs.TryGetValue(processDataItem.id, out var processDataRef);
        var entry = CreateDataItemEntry(dataItem.Id, dataItem.Name, dataItem is RecordItem ? MenuItemType.Record : MenuItemType.Value, dataItem, processDataRef);
        entry.MetaData.Add(new BitLengthMetaData(processDataItem.bitLength));
        foreach (var item in dataItem.GetChildren())
        {
            var info = processDataRef?.ProcessDataRecordItemInfo.SaveIterate().FirstOrDefault(i => i.subindex == item.GetSubIndex());
            var itemEntry = CreateDataItemEntry(item.Id, item.Name, MenuItemType.Value, item, info);
            itemEntry.MetaData.Add(new BitLengthMetaData(item.BitLength));
            itemEntry.MetaData.Add(new BitOffsetMetaData(item.GetBitOffset()));
            itemEntry.MetaData.Add(new SubIndexMetaData(item.GetSubIndex()));
            entry.AddChild(itemEntry);
        }

        root.AddChild(entry);
        return root;
    }

    #endregion

    #region Devices without an IODD

    /// <summary>
    /// One parameter menu holding the device's variables (an array as one value, a record with its
    /// items), and one process data menu holding the signals that name their data item.
    /// </summary>
    private static DeviceUserMenu CreateMenuFromVariables(ISensor sensor)
    {
        var parameters = CreateGroup(ParametersMenuName, ParametersMenuName, MenuTreeType.Default);
        foreach (var variable in sensor.Variables.SaveIterate().Where(v => v?.Item != null))
        {
            var item = variable.Item;
            if (item is ICompositeDataItem composite && !composite.IsType(DataType.Array))
            {
                var record = CreateDataItemEntry(item.Id, item.Name, MenuItemType.Record, item, null);
                foreach (var subItem in composite.Items)
                {
                    record.AddChild(CreateDataItemEntry(subItem.Id, subItem.Name, MenuItemType.Value, subItem, null));
                }

                parameters.AddChild(record);
                continue;
            }

            parameters.AddChild(CreateDataItemEntry(item.Id, item.Name, MenuItemType.Value, item, null));
        }

        var processData = CreateGroup(ProcessDataMenuName, ProcessDataMenuName, MenuTreeType.ProcessData);
        foreach (var dataItem in sensor.GetSignals().SaveIterate().Select(s => s.GetMetaDataValue<DataItemMetaData, IDataItem>()).Where(d => d != null))
        {
            processData.AddChild(CreateDataItemEntry(dataItem.Id, dataItem.Name, MenuItemType.Value, dataItem, null));
        }

        return new DeviceUserMenu
        {
            ProcessDataMenu = processData,
            DefaultParameterMenu = new ParameterMenu { Parameters = new IMenuItem[] { parameters } }
        };
    }

    #endregion

    #region Entries

    private static MenuItem CreateGroup(string id, string name, MenuTreeType menuTreeType)
    {
        var group = new MenuItem(id, name);
        group.MetaData.Add(new MenuTreeTypeMetaData(menuTreeType));
        return group;
    }

    /// <summary>
    /// An entry showing a data item, with what the menu (or the process data's user interface
    /// info) says of it: the access restriction, the display format and the scaling.
    /// </summary>
    private static MenuItem CreateDataItemEntry(string id, string name, MenuItemType type, IDataItem dataItem, ProcessDataInfoT info)
    {
        var entry = new MenuItem(id, name, type);
        entry.MetaData.Add(new DataItemMetaData(dataItem));
        if (!string.IsNullOrEmpty(dataItem.Description))
        {
            entry.MetaData.Add(new DescriptionMetaData(dataItem.Description));
        }

        if (info == null)
        {
            return entry;
        }

        if (info is UIDataItemRefT { accessRightRestrictionSpecified: true } dataItemRef)
        {
            entry.MetaData.Add(new AccessMetaData(ToAccess(dataItemRef.accessRightRestriction)));
        }

        if (Scaling.FromIoddType(info) is { } scaling)
        {
            entry.MetaData.Add(new ScalingMetaData(scaling));
        }

        if (ParseDisplayFormat(info.displayFormat) is { } displayFormat)
        {
            entry.MetaData.Add(new DisplayFormatMetaData(info.displayFormat));
            entry.MetaData.Add(new DisplayFormatsMetaData(displayFormat));
        }

        return entry;
    }

    /// <summary>
    /// The IODD's display formats: "Dec" (with "Dec.2" two decimals), "Hex", "Bin"; others
    /// ("Button", "Event") show no value format.
    /// </summary>
    private static DisplayFormat? ParseDisplayFormat(string displayFormat)
    {
        if (string.IsNullOrEmpty(displayFormat))
        {
            return null;
        }

        var match = Regex.Match(displayFormat, @"^(?<type>Dec|Hex|Bin)(\.(?<digits>\d+))?$", RegexOptions.IgnoreCase);
        if (!match.Success)
        {
            return null;
        }

        int? digits = match.Groups["digits"].Success ? int.Parse(match.Groups["digits"].Value) : null;
        return match.Groups["type"].Value.ToUpperInvariant() switch
        {
            "HEX" => new DisplayFormat(DisplayFormatType.Hex),
            "BIN" => new DisplayFormat(DisplayFormatType.Bin),
            _ => new DisplayFormat(DisplayFormatType.Number, digits)
        };
    }

    private static Access ToAccess(AccessRightsT accessRights)
    {
        return accessRights switch
        {
            AccessRightsT.ro => Access.ReadOnly,
            AccessRightsT.wo => Access.WriteOnly,
            AccessRightsT.rw => Access.ReadWrite,
            _ => Access.Unknown
        };
    }

    #endregion
}
