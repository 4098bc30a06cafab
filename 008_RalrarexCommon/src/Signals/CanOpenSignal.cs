using System;
using System.Collections.Generic;
using Ralrarex.Common.Devices.CanOpen.Pdo;
using Ralrarex.Common.MetaData;

namespace Ralrarex.Common.Signals
{
    /// <summary>
    /// The value of a PDO-mappable object of a CANopen device, taken from
    /// the TX PDOs it is mapped into: active while mapped. The raw bits of each value it is given
    /// (as an observer of raw samples) are converted into its type.
    /// </summary>
    public class CanOpenSignal<T> : Signal<T>, ICanOpenSignal, IObserver<Sample<ulong>>
    {
        private readonly Func<ulong, T> _convert;
        private readonly List<PdoMapping> _mappings = new();

        public CanOpenSignal(string id, string name, ISignalSource source, IEnumerable<IMetaData> metaData, Func<ulong, T> convert)
            : base(id, name, source, metaData)
        {
            _convert = convert;
        }

        public IEnumerable<PdoMapping> Mappings
        {
            get
            {
                lock (_mappings)
                {
                    return _mappings.ToArray();
                }
            }
        }

        public void AddMapping(PdoMapping mapping)
        {
            lock (_mappings)
            {
                _mappings.Add(mapping);
            }

            IsActive = true;
        }

        public void ClearMappings()
        {
            lock (_mappings)
            {
                _mappings.Clear();
            }

            IsActive = false;
            IsValid = false;
        }

        public void OnNext(Sample<ulong> value) => OnNextValue(new Sample<T>(_convert(value.Value), value.AcquisitionTime));

        public void OnError(Exception error)
        {
        }

        public void OnCompleted()
        {
        }
    }
}
