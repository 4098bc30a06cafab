using Ralrarex.Common.Import.IoLink.DataItem;

namespace Ralrarex.Common.MetaData;

/// <summary>
/// A button of a device menu: writing the single value to the variable runs the command.
/// </summary>
public class CommandInfo
{
    public CommandInfo(string variableId, DataItemBase dataItem, SingleValueBase singleValue, string name, string description)
    {
        VariableId = variableId;
        DataItem = dataItem;
        SingleValue = singleValue;
        Name = name;
        Description = description;
    }

    public string VariableId { get; }

    public DataItemBase DataItem { get; }

    public SingleValueBase SingleValue { get; }

    public string Name { get; }

    public string Description { get; }
}
