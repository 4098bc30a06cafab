using System;
using System.Collections.Generic;
using Ralrarex.Common.Import.CanOpen;
using Ralrarex.Common.Signals;

namespace Ralrarex.Common.Devices.Can;

/// <summary>
/// A CAN channel provides access to a CAN controller over a CAN message router.
/// </summary>
public interface ICanChannel : IDevice, ISignalSource, ICanMessageSource
{
    /// <summary>
    /// Raised before the channel is torn down, so subscribers can release their use of it first.
    /// </summary>
    event EventHandler DeInitializing;

    event EventHandler<BaudRateChangedEventArgs> BaudRateChanged;

    event EventHandler StateChanged;

    IDevice Device { get; set; }

    DeviceState State { get; }

    CanReceiveStream ReceiveSignal { get; }

    CanTransmitStream TransmitSignal { get; }

    bool IsAlreadyInUse { get; }

    IEnumerable<BaudRate> SupportedBaudRates { get; }

    /// <summary>
    /// A setter is only meaningful when CanChangeCurrentBaudRate is true.
    /// </summary>
    BaudRate CurrentBaudRate { get; set; }

    bool CanDetectBaudRate { get; }

    bool CanChangeCurrentBaudRate { get; }

    /// <summary>
    /// Detects the baud rate of the connected physical interface.
    /// Must be called after initializing.
    /// </summary>
    bool DetectBaudRate();

    void Initialize();

    void DeInitialize();

    /// <summary>
    /// Resets the channel; callers should expect its State to change.
    /// </summary>
    void Reset();

    void Send(uint id, byte[] data);

    /// <summary>
    /// Hands back the frame as sent, with its timestamp; extendedCanFrame selects 29-bit
    /// identifiers instead of 11-bit.
    /// </summary>
    void Send(uint id, byte[] data, out Sample<CanFrame> sentFrame, bool extendedCanFrame = false);
}
