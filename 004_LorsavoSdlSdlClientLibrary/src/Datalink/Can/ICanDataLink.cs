using Lorsavo.Sdl.SdlClientLibrary.Utils.Can;
using System;

namespace Lorsavo.Sdl.SdlClientLibrary.Datalink.Can;

/// <summary>
/// Data link layer that uses CAN frames as transport medium.
/// </summary>
public interface ICanDataLink : IDisposable
{
    /// <summary>
    /// Occurs when a CAN frame has been received.
    /// </summary>
    event EventHandler<CanFrameReceivedEventArgs>? FrameReceived;

    /// <summary>
    /// Gets the maximum value for the byte Emtu for CAN.
    /// </summary>
    byte GetMaxEmtu();

    /// <summary>
    /// Transmits data.
    /// </summary>
    /// <param name="canId">The can id.</param>
    /// <param name="data">The data to transmit.</param>
    void Transmit(uint canId, byte[] data);
}
