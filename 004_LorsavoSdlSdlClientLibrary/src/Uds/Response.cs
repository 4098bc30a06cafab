namespace Lorsavo.Sdl.SdlClientLibrary.Uds
{
    /// <summary>
    /// A diagnostic response; Data starts with the response service identifier.
    /// </summary>
    public class Response
    {
        public ushort SourceAddress { get; set; }
        public ushort TargetAddress { get; set; }
        public byte[] Data { get; set; }
    }

    public class ResponseReceivedEventArgs : EventArgs
    {
        public ResponseReceivedEventArgs(Response response)
        {
            Response = response;
        }

        public Response Response { get; }
    }
}
