/*
 * Event arguments that carry the bytes of one received packet together with the two numbers, Daq
 * and Odt, that identify it.
 */
using System;

namespace Ralrarex.Plugins.IoLinkMasters.Lorsavo.Api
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
