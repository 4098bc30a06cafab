using System;

namespace Ralrarex.Common.Flex.Protocol.DataLink.FlexCom;

/// <summary>
/// Interface defining the behavior to be expected from data link layer 
/// implementations for the Flex protocol family.
/// </summary>
public interface IFlexComDataLink : IDisposable
{
    /// <summary>
    /// Event raised to notify other components that a new data frame was
    /// received with the specified raw data.
    /// </summary>
    event EventHandler<FrameReceivedEventArgs> FrameReceived;

    /// <summary>
    /// Transmits a request on the data link layer.
    /// </summary>
    /// <param name="request">The request package upon the data link layer.</param>
    /// <param name="addTerminator">
    /// In case a new request would start before the previous request is response, 
    /// DemoReceiveThread will not terminate the connection. This case should set true.
    /// </param>
    /// <param name="isDataCollect">The request is for date collect</param>
    void Transmit(
        byte[] request,
        bool addTerminator,
        bool isDataCollect = false,
        bool checkTerminationByte = true
    );
}
