using System;
using Ralrarex.Common.PluginInterfaces.IoLinkMaster;

namespace Ralrarex.Common.Signals
{
    /// <summary>
    /// The process data out buffer of a port. Writable item signals place their bits into Pdo;
    /// each write sends the whole buffer to the port.
    /// </summary>
    public class ProcessDataOutSignal : Signal<byte[]>
    {
        private readonly IPortApi _portApi;

        public ProcessDataOutSignal(string id, string name, ISignalSource source, IPortApi portApi)
            : base(id, name, source)
        {
            _portApi = portApi;
            Pdo = Array.Empty<byte>();
            IsActive = true;
        }

        public byte[] Pdo { get; private set; }

        /// <summary>
        /// Sizes the buffer for the device's process data out; the current bytes are kept from the
        /// end, where bit 0 lies.
        /// </summary>
        public void Resize(int bitLength)
        {
            var pdo = new byte[(bitLength + 7) / 8];
            var count = Math.Min(pdo.Length, Pdo.Length);
            Array.Copy(Pdo, Pdo.Length - count, pdo, pdo.Length - count, count);
            Pdo = pdo;
        }

        public void Write(Sample<byte[]> sample)
        {
            Pdo = sample.Value;
            _portApi.SetProcessDataOut(Pdo);
            OnNextValue(sample);
        }
    }
}
