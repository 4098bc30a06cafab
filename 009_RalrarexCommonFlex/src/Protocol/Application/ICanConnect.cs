namespace Ralrarex.Common.Flex.Protocol.Application
{
    /// <summary>
    /// A protocolVersion of 0 lets the layer pick the version; timeout is in milliseconds.
    /// </summary>
    public interface ICanConnect
    {
        /// <param name="protocolVersion">0 for auto protocol version</param>
        bool Connect(int protocolVersion = 0, int timeout = 1000);
    }
}
