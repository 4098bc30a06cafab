using System;

namespace Ralrarex.Common.Flex.Protocol.DataLink.FlexCom
{
    /// <summary>
    /// A frame the data link received: its payload, and whether the device marked it as an error.
    /// </summary>
    public class FrameReceivedEventArgs : EventArgs
    {
        public FrameReceivedEventArgs(byte[] data, bool errorReceived = false)
        {
            Data = data;
            ErrorReceived = errorReceived;
        }

        public byte[] Data { get; }
        public bool ErrorReceived { get; }
    }
}
