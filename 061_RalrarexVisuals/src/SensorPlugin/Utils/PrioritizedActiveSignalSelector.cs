/*
 * Keeps as SelectedSignal the active added signal with the lowest priority number, or the fallback
 * selection when none is active. Adding a signal, setting the fallback or any signal's
 * IsActiveChanged triggers a new evaluation. SelectedSignalChanged fires only when the chosen
 * instance changes. Every signal must implement IHaveIsActiveState because it is cast to it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.MetaData;
using Ralrarex.Common.Signals;

namespace Ralrarex.Visuals.SensorPlugin.Utils
{
    public class PrioritizedActiveSignalSelector<TSignal> : ISignalSelector<TSignal>, IDisposable
        where TSignal : class, ISignal
    {
        private readonly List<ISignalSelection<TSignal>> _signals = new List<ISignalSelection<TSignal>>();
        private ISignalSelection<TSignal> _fallback;

        public event EventHandler SelectedSignalChanged;
        public ISignalSelection<TSignal> SelectedSignal { get; private set; }

        /// <summary>
        /// Returns a snapshot array, so callers cannot change the internal list through it.
        /// </summary>
        public IEnumerable<ISignalSelection<TSignal>> Signals => _signals.ToArray();

        public void Dispose()
        {
            _signals.ForEach(x =>
            {
                ((IHaveIsActiveState) x.Signal).IsActiveChanged -= Signal_IsActiveChanged;
            });
        }

        public void AddSignal(TSignal signal, int priority,
            params IEnumerable<IMetaData> metaData)
        {
            var signalSelection = new SignalSelection<TSignal>(signal, priority, metaData?.ToArray());
            _signals.Add(signalSelection);
            ((IHaveIsActiveState) signalSelection.Signal).IsActiveChanged += Signal_IsActiveChanged;
            UpdateSelectedSignal();
        }

        public void SetFallback(ISignalSelection<TSignal> signalSelection)
        {
            _fallback = signalSelection;
            UpdateSelectedSignal();
        }

        private void Signal_IsActiveChanged(object sender, EventArgs e)
        {
            UpdateSelectedSignal();
        }

        private void UpdateSelectedSignal()
        {
            // OrderBy is stable, so signals of equal priority keep their add order. Example: with
            // priorities 1 (inactive), 2 and 2 (both active), the first-added signal of priority 2
            // wins.
            var nullSignal = _signals.OrderBy(x => x.Priority).FirstOrDefault(x => ((IHaveIsActiveState) x.Signal).IsActive) ?? _fallback;
            if (!ReferenceEquals(SelectedSignal, nullSignal))
            {
                SelectedSignal = nullSignal;
                SelectedSignalChanged?.Invoke(this, EventArgs.Empty);
            }
        }
    }
}
