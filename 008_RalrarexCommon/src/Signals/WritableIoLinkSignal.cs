using System;
using System.Collections.Generic;
using Ralrarex.Common.MetaData;

namespace Ralrarex.Common.Signals
{
    /// <summary>
    /// Writes the value of one process data out item: the value is encoded into the port's
    /// process data out buffer, which is then sent.
    /// </summary>
    public class WritableIoLinkSignal<T> : Signal<T>, IWritableSignal<T>
    {
        private readonly ProcessDataOutSignal _target;
        private readonly Func<Sample<T>, Sample<byte[]>> _encode;

        public WritableIoLinkSignal(string id, string name, string actualValueSignalId,
            IEnumerable<IMetaData> metaData, ProcessDataOutSignal target, Func<Sample<T>, Sample<byte[]>> encode)
            : base(id, name, target.Source, metaData)
        {
            ActualValueSignalId = actualValueSignalId;
            _target = target;
            _encode = encode;
            IsActive = true;
        }

        public string ActualValueSignalId { get; }

        public void Write(T value)
        {
            var sample = new Sample<T>(value, DateTime.Now);
            _target.Write(_encode(sample));
            OnNextValue(sample);
        }
    }
}
