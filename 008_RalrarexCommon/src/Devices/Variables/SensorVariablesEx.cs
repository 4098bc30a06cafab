using Ralrarex.Common.Import.IoLink.DataItem;

namespace Ralrarex.Common.Devices.Variables;

public static class SensorVariablesEx
{
    /// <summary>
    /// The variable of the given id as T, or default when there is none or it is no T. A nonzero
    /// subIndex looks up the element with id "&lt;variableId&gt;_SubIndex&lt;n&gt;", or with that
    /// sub-index (a CANopen record's sub-object), inside an array or record variable.
    /// </summary>
    public static T GetVariable<T>(this IEnumerable<ISensorVariable> variables, string variableId, int subIndex = 0)
        where T : ISensorVariable
    {
        var variable = variables.FirstOrDefault(v => v.Id == variableId);
        if (subIndex != 0 && variable is ISensorVariable<IEnumerable<ISensorVariable>> array)
        {
            variable = array.Value.FirstOrDefault(v => v.Id == variableId + "_SubIndex" + subIndex || v.Item?.GetSubIndex() == subIndex);
        }

        return variable is T typed ? typed : default;
    }

    /// <summary>
    /// The variable whose data item has the given index, as T, or default.
    /// </summary>
    public static T GetVariable<T>(this IEnumerable<ISensorVariable> variables, int variableIndex, int subIndex = 0)
        where T : ISensorVariable
    {
        var variableId = variables.FirstOrDefault(v => v.Item != null && v.Item.Index == variableIndex)?.Id;
        return variableId == null ? default : variables.GetVariable<T>(variableId, subIndex);
    }
}
