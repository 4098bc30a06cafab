/*
 * Event data carrying one received data-link frame, stored as the array passed in.
 */
using System;

namespace Lorsavo.Sdl.SdlClientLibrary.Datalink.Uart;

public class DataLinkFrameReceivedEventArgs : EventArgs
{
    public DataLinkFrameReceivedEventArgs(byte[] frame)
    {
        Frame = frame;
    }

    public byte[] Frame { get; }
}
