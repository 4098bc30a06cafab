namespace Lorsavo.Sdl.SdlClientLibrary.Uds
{
    /// <summary>
    /// A response that breaks the protocol rules (wrong size, wrong echo).
    /// </summary>
    public class ProtocolException : Exception
    {
        public ProtocolException(string message) : base(message)
        {
        }
    }

    /// <summary>
    /// The device answered a request with a negative response.
    /// </summary>
    public class ServiceException : Exception
    {
        public ServiceException(ServiceIdentifier serviceIdentifier, NegativeResponseCode nrc)
            : base($"Negative response to {serviceIdentifier}: {nrc}")
        {
            ServiceIdentifier = serviceIdentifier;
            Nrc = nrc;
        }

        public ServiceIdentifier ServiceIdentifier { get; }
        public NegativeResponseCode Nrc { get; }
    }
}
