/*
 * Offers a set of signal selections, the currently selected one, and an event when the selection
 * changes; disposable.
 */
using System;
using System.Collections.Generic;
using Ralrarex.Common.Signals;

namespace Ralrarex.Visuals.SensorPlugin.Utils;

public interface ISignalSelector<TSignal> : IDisposable where TSignal : ISignal {
    event EventHandler SelectedSignalChanged;
    ISignalSelection<TSignal> SelectedSignal { get; }
    IEnumerable<ISignalSelection<TSignal>> Signals { get; }
}
