using Ralrarex.Common.Import.DataItem;
using Ralrarex.Common.Import.IoLink.DataItem;
using Ralrarex.Common.Signals;

namespace Ralrarex.Common.J1939.Signals;

/// <summary>
/// Makes one signal per DBC data item. Each takes from the device's process data the values named
/// like its item, as the type of the item: float (Real32), double (Real64), long (Integer) or ulong
/// (Unsigned).
/// </summary>
public class DbcSignalsFactory : IDbcSignalsFactory
{
    public IEnumerable<ISignal> Create(ProcessDataSignal processDataSignal, IEnumerable<IDataItem> signalDataItems)
    {
        return signalDataItems.Select(item => Create(processDataSignal, item)).ToList();
    }

    private static ISignal Create(ProcessDataSignal processDataSignal, IDataItem item)
    {
        return item.DataType switch
        {
            DataType.Float => new DbcSignal<float>(item, processDataSignal, value => (float)value),
            DataType.Double => new DbcSignal<double>(item, processDataSignal, value => value),
            DataType.Integer => new DbcSignal<long>(item, processDataSignal, value => (long)Math.Round(value)),
            _ => new DbcSignal<ulong>(item, processDataSignal, value => (ulong)Math.Round(value))
        };
    }

    /// <summary>
    /// The values of one DBC signal, picked by name from the process data samples.
    /// </summary>
    private class DbcSignal<T> : Signal<T>
    {
        public DbcSignal(IDataItem item, ProcessDataSignal processDataSignal, Func<double, T> convert)
            : base(item.Id, item.Name, processDataSignal.Source)
        {
            IsActive = true;
            processDataSignal.Subscribe(sample =>
            {
                if (sample.Value.Name == item.Id)
                {
                    OnNextValue(new Sample<T>(convert(sample.Value.Value), sample.AcquisitionTime));
                }
            });
        }
    }
}
