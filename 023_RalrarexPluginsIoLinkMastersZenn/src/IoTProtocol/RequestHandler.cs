/*
 * Runs one request round trip in a fixed order: serialize the Request, send the string through the
 * transport, then deserialize the reply as T. Exceptions from the transport or from parsing reach
 * the caller unchanged.
 */
namespace Ralrarex.Plugins.IoLinkMasters.Zennetra.IoTProtocol
{
    internal class RequestHandler : IRequestHandler
    {
        private readonly IIotSerialier _serializer;
        private readonly IIoTTransport _transport;

        public RequestHandler(IIoTTransport transport, IIotSerialier serializer)
        {
            _transport = transport;
            _serializer = serializer;
        }

        public T Handle<T>(Request request)
        {
            string requestString = _serializer.Serialize(request);
            string response = _transport.ExecuteRequest(requestString);

            return _serializer.Deserialize<T>(response);
        }
    }
}
