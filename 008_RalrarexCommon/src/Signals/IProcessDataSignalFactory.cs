/*
 * Creates a process data signal for an id and a signal source, fed by a Reactive Extensions
 * subject of process data samples.
 */
using System.Reactive.Subjects;
using Ralrarex.Common.Devices.IoLink;

namespace Ralrarex.Common.Signals
{
    public interface IProcessDataSignalFactory
    {
        ProcessDataSignal Create(string id, ISignalSource signalSource, Subject<Sample<ProcessData>> processDataSource);
    }
}
