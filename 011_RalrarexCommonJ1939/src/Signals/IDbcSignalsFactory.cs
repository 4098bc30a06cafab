/*
 * Turns one process data signal and its related data items into signals, and the result may hold
 * several of them.
 */
using Ralrarex.Common.Import.IoLink.DataItem;
using Ralrarex.Common.Signals;

using System.Collections.Generic;

namespace Ralrarex.Common.J1939.Signals;

public interface IDbcSignalsFactory
{
    IEnumerable<ISignal> Create(ProcessDataSignal processDataSignal, IEnumerable<IDataItem> signalDataItems);
}
