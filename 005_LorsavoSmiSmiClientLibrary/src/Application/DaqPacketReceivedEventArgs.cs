/*
 * Event data carrying two integer identifiers named Daq and Odt with a byte payload, all three set
 * once by the constructor.
 */
namespace Lorsavo.Smi.SmiClientLibrary.Application
{
    public class DaqPacketReceivedEventArgs : EventArgs
    {
        public DaqPacketReceivedEventArgs(int daq, int odt, byte[] data)
        {
            Daq = daq;
            Odt = odt;
            Data = data;
        }

        public int Daq { get; }

        public int Odt { get; }

        public byte[] Data { get; }
    }
}
