/*
 * Serves sensor variables to a device table from two sources: the variables passed in, and
 * process-data variables built here by wrapping signals that carry data-item metadata. Each source
 * is split into composite and plain collections at construction. Lookups by id check plain before
 * composite, and only the adapters built here are disposed.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Ralrarex.Common.Devices.DeviceMenu;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.Import.IoLink.DataItem;
using Ralrarex.Common.MetaData;
using Ralrarex.Common.Signals;
using Ralrarex.Common.Utils;

using MoreLinq;

namespace Ralrarex.Visuals.UserControls.DeviceTable.Common;

public class SignalAdaptingTableVariableProvider : ITableVariableProvider
{
    private readonly ICollection<ISensorVariable<IEnumerable<ISensorVariable>>> _compositeProcessDataVariables;
    private readonly ICollection<ISensorVariable<IEnumerable<ISensorVariable>>> _compositeVariables;
    private readonly ICollection<ISensorVariable> _processDataVariables;

    private readonly ICollection<ISensorVariable> _variables;


    public SignalAdaptingTableVariableProvider(IEnumerable<ISensorVariable> variables,
                                               IEnumerable<ISignal> signals)
    {
        (_compositeVariables, _variables) = variables.ExtractCompositeAndPlainVariables();

        (_compositeProcessDataVariables, _processDataVariables) =
            CreateProcessDataVariableAdapters(signals).ExtractCompositeAndPlainVariables();
    }

    public void Dispose()
    {
        // Only the process-data adapters are disposed, because this provider created them; the
        // variables passed to the constructor are left to their owner.
        _processDataVariables.OfType<IDisposable>().ForEach(x => x.Dispose());
        _compositeProcessDataVariables.OfType<IDisposable>().ForEach(x => x.Dispose());
    }

    public ISensorVariable? GetVariable(string id)
    {
        // A plain variable wins over a composite with the same id; the result is null when neither
        // collection has it.
        return _variables.FirstOrDefault(v => v.Id == id) ??
               _compositeVariables.FirstOrDefault(v => v.Id == id);
    }

    public ISensorVariable? GetProcessDataVariable(string id)
    {
        return _processDataVariables.FirstOrDefault(v => v.Id == id) ??
               _compositeProcessDataVariables.FirstOrDefault(v => v.Id == id);
    }

    public IEnumerable<ISensorVariable> GetVariables()
    {
        return _compositeVariables.Concat(_variables);
    }

    public IEnumerable<ISensorVariable> GetProcessDataVariables()
    {
        return _compositeProcessDataVariables.Concat(_processDataVariables);
    }

    private IEnumerable<ISensorVariable> CreateProcessDataVariableAdapters(IEnumerable<ISignal> signals)
    {
        // ToDictionary throws if two signals share an Id.
        var signalsDict = signals.ToDictionary(x => x.Id, x => x);

        // ToArray takes a snapshot because the dictionary is changed inside the loop.
        foreach (var writableSignal in signalsDict.Values.OfType<IWritableSignal>().ToArray())
        {
            // Each writable signal is removed whether or not it gets an adapter, so one that lacks
            // a data item or a matching actual-value signal yields no variable at all.
            signalsDict.Remove(writableSignal.Id);

            var dataItem = writableSignal.GetMetaDataValue<DataItemMetaData, IDataItem>();

            if (dataItem is not null && signalsDict.TryGetValue(writableSignal.ActualValueSignalId, out var actualValueSignal))
            {
                // Removing the paired actual-value signal keeps the second loop from also wrapping
                // it as a separate variable.
                signalsDict.Remove(actualValueSignal.Id);

                yield return writableSignal.CreateWritableVariableAdapter(dataItem, actualValueSignal);
            }
        }

        foreach (var signal in signalsDict.Values)
        {
            var dataItem = signal.GetMetaDataValue<DataItemMetaData, IDataItem>();

            if (dataItem is not null)
            {
                yield return signal.CreateVariableAdapter(dataItem);
            }
        }
    }
}
