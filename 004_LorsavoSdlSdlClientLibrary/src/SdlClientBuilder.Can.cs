using Lorsavo.Sdl.SdlClientLibrary.Transport;

namespace Lorsavo.Sdl.SdlClientLibrary
{
    public partial class SdlClientBuilder
    {
        /// <summary>
        /// The CAN stack (CanDataLink, CanNetwork, SdlTransport) needs an ICanInterface over the
        /// Ixxat VCI V4 driver, which this build does not have.
        /// </summary>
        private ITransportLayer CanIxxatV4TransportFactory()
        {
            throw new PlatformNotSupportedException("The Ixxat VCI V4 CAN driver is not available.");
        }
    }
}
