/*
 * The base of each signal. It holds an id, a name, a source and a copied metadata list, and pushes
 * samples through an Rx subject, so subscribers get only the samples sent after they subscribe.
 * Derived classes call OnNextValue, which first marks the signal valid. They also set IsActive,
 * which raises IsActiveChanged only when the value really changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Subjects;
using Ralrarex.Common.MetaData;

namespace Ralrarex.Common.Signals
{
    /// <summary>
    /// A typed signal: subscribers receive each sample passed to OnNextValue.
    /// </summary>
    public class Signal<T> : ISignal<T>
    {
        private readonly Subject<Sample<T>> _samples = new Subject<Sample<T>>();
        private bool _isActive;

        public Signal(string id, string name, ISignalSource source)
            : this(id, name, source, Enumerable.Empty<IMetaData>())
        {
        }

        public Signal(string id, string name, ISignalSource source, IEnumerable<IMetaData> metaData)
        {
            Id = id;
            Name = name;
            Source = source;
            // A null metadata sequence becomes an empty list. The sequence is copied, so later
            // changes to it do not show here.
            MetaData = (metaData ?? Enumerable.Empty<IMetaData>()).ToList();
        }

        public event EventHandler IsActiveChanged;

        public string Id { get; }

        public string Name { get; }

        public Type SignalType => typeof(T);

        public bool IsValid { get; protected set; }

        public ISignalSource Source { get; }

        public ICollection<IMetaData> MetaData { get; }

        public bool IsActive
        {
            get => _isActive;
            protected set
            {
                if (_isActive == value) return;

                _isActive = value;
                IsActiveChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public IDisposable Subscribe(IObserver<Sample<T>> observer)
        {
            return _samples.Subscribe(observer);
        }

        protected void OnNextValue(Sample<T> sample)
        {
            // This is set before OnNext, so an observer that reads IsValid inside its handler sees
            // true.
            IsValid = true;
            _samples.OnNext(sample);
        }
    }
}
