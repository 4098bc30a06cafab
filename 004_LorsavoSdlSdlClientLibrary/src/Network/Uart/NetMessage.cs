namespace Lorsavo.Sdl.SdlClientLibrary.Network.Uart
{
    /// <summary>
    /// One network-layer message with the EMTU code its sender announced.
    /// </summary>
    public class NetMessage
    {
        public NetMessage(byte emtu, ushort sourceAddress, ushort targetAddress, byte[] data)
        {
            Emtu = emtu;
            SourceAddress = sourceAddress;
            TargetAddress = targetAddress;
            Data = data;
        }

        public byte Emtu { get; }
        public ushort SourceAddress { get; }
        public ushort TargetAddress { get; }
        public byte[] Data { get; }
    }

    public class NetMessageReceivedEventArgs : EventArgs
    {
        public NetMessageReceivedEventArgs(NetMessage message)
        {
            Message = message;
        }

        public NetMessage Message { get; }
    }

    /// <summary>
    /// The EMTU code is the two-bit size class of the largest message a node accepts.
    /// </summary>
    public static class Emtu
    {
        /// <summary>
        /// 0 gives 8 bytes (a classic CAN frame), each step doubles it: 1 gives 16, 2 gives 32, 3
        /// gives 64.
        /// </summary>
        public static byte EmtuToMtu(byte emtu)
        {
            return (byte)(8 << (emtu & 0x03));
        }
    }
}
