using Ralrarex.Common.Import.IoLink.DataItem;
using Ralrarex.Common.MetaData;

namespace Ralrarex.Common.Devices.DeviceMenu;

/// <summary>
/// The data item a menu item shows.
/// </summary>
public class DataItemMetaData : IMetaData<IDataItem>
{
    public DataItemMetaData(IDataItem dataItem)
    {
        Value = dataItem;
    }

    public IDataItem Value { get; }
}

/// <summary>
/// The menu tree a menu item heads.
/// </summary>
public class MenuTreeTypeMetaData : IMetaData<MenuTreeType>
{
    public MenuTreeTypeMetaData(MenuTreeType menuTreeType)
    {
        Value = menuTreeType;
    }

    public MenuTreeType Value { get; }
}

/// <summary>
/// The condition under which a menu item is shown.
/// </summary>
public class ConditionMetaData : IMetaData<ICondition>
{
    public ConditionMetaData(ICondition condition)
    {
        Value = condition;
    }

    public ICondition Value { get; }
}

/// <summary>
/// The command a button item runs.
/// </summary>
public class CommandMetaData : IMetaData<CommandInfo>
{
    public CommandMetaData(CommandInfo commandInfo)
    {
        Value = commandInfo;
    }

    public CommandInfo Value { get; }
}
