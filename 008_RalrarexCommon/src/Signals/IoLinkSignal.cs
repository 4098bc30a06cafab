using System;
using System.Collections.Generic;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.MetaData;

namespace Ralrarex.Common.Signals
{
    /// <summary>
    /// The value of one data item, decoded from each process data sample of its source while the
    /// signal is active (from the start). Invalid process data makes the signal invalid.
    /// </summary>
    public class IoLinkSignal<T> : Signal<T>, IIoLinkSignal
    {
        private readonly Signal<ProcessData> _processData;
        private readonly Func<Sample<ProcessData>, Sample<T>> _convert;
        private IDisposable _subscription;

        public IoLinkSignal(string id, string name, IEnumerable<IMetaData> metaData,
            Signal<ProcessData> processData, Func<Sample<ProcessData>, Sample<T>> convert)
            : base(id, name, processData.Source, metaData)
        {
            _processData = processData;
            _convert = convert;
            Activate();
        }

        public void Activate()
        {
            _subscription ??= _processData.Subscribe(OnProcessData);
            IsActive = true;
        }

        public void Deactivate()
        {
            _subscription?.Dispose();
            _subscription = null;
            IsActive = false;
        }

        private void OnProcessData(Sample<ProcessData> sample)
        {
            if (!sample.Value.IsValid)
            {
                IsValid = false;
                return;
            }

            OnNextValue(_convert(sample));
        }
    }
}
