using System;
using System.Collections.Generic;
using Ralrarex.Common.Import.CanOpen;

namespace Ralrarex.Common.Devices.Can;

/// <summary>
/// Driver side of one channel of a CAN adapter: sends frames and, on each Trigger, reports the
/// frames the adapter queued as received or sent.
/// </summary>
public interface ICanChannelApi : IDisposable
{
    event EventHandler<CanFrameReceivedEventArgs> CanFrameReceived;

    event EventHandler<CanFrameSentEventArgs> CanFrameSent;

    event EventHandler StateChanged;

    string Name { get; }

    int Index { get; }

    bool IsAlreadyInUse { get; }

    DeviceState State { get; }

    IEnumerable<BaudRate> SupportedBaudRates { get; }

    BaudRate CurrentBaudRate { get; set; }

    bool CanDetectBaudRate { get; }

    bool DetectBaudRate();

    void Reset();

    void Transmit(CanFrame sampleValue);

    /// <summary>
    /// Reads what the adapter queued since the last call.
    /// </summary>
    void Trigger();
}
