/*
 * Serves table variables for a device description without a live device. Each IODD variable and
 * process-data item is turned into a sensor variable by the factory and backed by a
 * SimulatedDataItemReader. The constructor builds both sets once and splits each into a composite
 * and a plain collection. Lookups by id search the plain collection before the composite one,
 * while the listing methods yield composites first.
 */
using System.Collections.Generic;
using System.Linq;
using Ralrarex.Common.Devices.IoLink.Variables;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.Import.IoLink;
using Ralrarex.Common.Utils;
using Ralrarex.Visuals.UserControls.DeviceTable.Common;

namespace Ralrarex.Visuals.UserControls.DeviceTable.IoLink;

public class OfflineIoddTableVariableProvider : ITableVariableProvider
{
    private readonly ICollection<ISensorVariable<IEnumerable<ISensorVariable>>> _compositeProcessDataVariables;
    private readonly ICollection<ISensorVariable<IEnumerable<ISensorVariable>>> _compositeVariables;
    private readonly ICollection<ISensorVariable> _processDataVariables;
    private readonly ISensorVariableFactory _sensorVariableFactory;
    private readonly ICollection<ISensorVariable> _variables;

    public OfflineIoddTableVariableProvider(Iodd iodd, ISensorVariableFactory sensorVariableFactory)
    {
        // This must be set before the two Create calls below, because their lambdas read it when
        // the sequences are enumerated.
        _sensorVariableFactory = sensorVariableFactory;

        (_compositeVariables, _variables) = CreateVariables(iodd).ExtractCompositeAndPlainVariables();
        (_compositeProcessDataVariables, _processDataVariables) =
            CreateProcessDataVariables(iodd).ExtractCompositeAndPlainVariables();
    }

    public ISensorVariable? GetVariable(string id)
    {
        // The first match wins. An id present among plain variables is never looked up among
        // composites.
        return _variables.FirstOrDefault(v => v.Id == id)
               ?? _compositeVariables.FirstOrDefault(v => v.Id == id) as ISensorVariable;
    }

    public ISensorVariable? GetProcessDataVariable(string id)
    {
        return _processDataVariables.FirstOrDefault(v => v.Id == id)
               ?? _compositeProcessDataVariables.FirstOrDefault(v => v.Id == id) as ISensorVariable;
    }

    public IEnumerable<ISensorVariable> GetVariables()
    {
        return _compositeVariables.Concat(_variables);
    }

    public IEnumerable<ISensorVariable> GetProcessDataVariables()
    {
        return _compositeProcessDataVariables.Concat(_processDataVariables);
    }

    private IEnumerable<ISensorVariable> CreateProcessDataVariables(Iodd iodd)
    {
        // Union drops an item that is equal by default equality in both the in and out lists.
        // Items for which the factory returns null are filtered out.
        return iodd.ProcessDataIn
            .Enumerate()
            .Union(iodd.ProcessDataOut.Enumerate())
            .Select(x =>
                _sensorVariableFactory.Create(x, new SimulatedDataItemReader()))
            .Where(x => x != null)!;
    }

    /// <summary>
    /// Nulls are removed before the composite check. Only the direct members of a composite are
    /// flattened here, with the composite itself first and its members after it.
    /// </summary>
    private IEnumerable<ISensorVariable> CreateVariables(Iodd iodd)
    {
        // A record's or array's members follow it, as on a connected sensor, so that they are
        // found by their own id.
        return iodd.Variables.Enumerate()
            .Select(x => _sensorVariableFactory.Create(x, new SimulatedDataItemReader()))
            .Where(x => x != null)
            .SelectMany(x => x is ISensorVariable<IEnumerable<ISensorVariable>> composite ? composite.Value.Prepend(x) : [x])!;
    }
}
