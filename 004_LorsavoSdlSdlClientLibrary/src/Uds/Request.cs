namespace Lorsavo.Sdl.SdlClientLibrary.Uds
{
    /// <summary>
    /// A diagnostic request; Data starts with the service identifier.
    /// </summary>
    public class Request
    {
        public ushort SourceAddress { get; set; }
        public ushort TargetAddress { get; set; }
        public TargetAddressType TargetAddressType { get; set; }
        public MessageType Type { get; set; }
        public byte[] Data { get; set; }
        public uint Length { get; set; }
        public ushort RemoteAddress { get; set; }
    }
}
