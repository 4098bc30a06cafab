using System.Collections.Generic;
using System.Linq;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.Import.IoLink.DataItem;

namespace Ralrarex.Common.Devices.CanOpen.Pdo;

/// <summary>
/// The variables a PDO configuration service works on: the device's variables (among them the TX
/// PDO communication parameters 1800h-1803h, mapping parameters 1A00h-1A03h and the store
/// parameters 1010h) and the items its description lets be mapped.
/// </summary>
public class PdoConfigVariables
{
    public PdoConfigVariables(IEnumerable<ISensorVariable> variables, IEnumerable<IDataItem> mappableItems)
    {
        Variables = variables.ToList();
        MappableItems = mappableItems.ToList();
    }

    public IReadOnlyList<ISensorVariable> Variables { get; }

    public IReadOnlyList<IDataItem> MappableItems { get; }

    /// <summary>
    /// The variable of the object at index and sub-index, or null.
    /// </summary>
    public ISensorVariable<ulong?> Get(int index, int subIndex)
    {
        return Variables.OfType<ISensorVariable<ulong?>>().FirstOrDefault(v => v.Item.Index == index && v.Item.GetSubIndex() == subIndex);
    }
}
