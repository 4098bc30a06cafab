namespace Ralrarex.Common.Devices.CanOpen.Lss;

using System;
using System.Threading;
using System.Threading.Tasks;
using Ralrarex.Common.Devices.Can;
using Ralrarex.Common.Import.CanOpen;
using Ralrarex.Common.Logging;
using Nito.AsyncEx;

/// <summary>
/// Implementation of all LSS service operations using a CAN port.
/// </summary>
public class CanOpenChannelLssService : ICanOpenChannelLssService
{
    private static readonly ILogger Logger = Logger<CanOpenChannelLssService>.Create();
    private static readonly TimeSpan CommunicationTimeout = TimeSpan.FromSeconds(2);
    private static readonly TimeSpan AfterSwitchStateGlobalDelay = TimeSpan.FromMilliseconds(30);
    private readonly ICanChannel _canChannel;
    /// <summary>
    /// Received frames are queued here and read back in order, so a frame left over from an earlier
    /// exchange would be read as the reply to the next request.
    /// </summary>
    private readonly AsyncProducerConsumerQueue<CanFrame> _buffer = new();
    private readonly AsyncLock _mutex = new();

    /// <summary>
    /// Initializes a new instance of the <see cref="CanOpenChannelLssService" /> class.
    /// </summary>
    /// <param name="canChannel">Can port.</param>
    public CanOpenChannelLssService(ICanChannel canChannel) => _canChannel = canChannel;

    /// <summary>
    /// Configures a device in LSS configuration state.
    /// </summary>
    /// <param name="lssAddress">LSS address identifying the device</param>
    /// <param name="newNodeId">The new node identifier, or null to keep the current identifier</param>
    /// <param name="newBaudRate">The new baud rate, or null to keep the current baud rate</param>
    /// <exception cref="LssException">
    /// Thrown when the configuration setup failed.
    /// </exception>
    /// <remarks>Contrary to UCCCB-1464 the device is not set into state <see cref="LssSlaveState.Operational"/> anymore.</remarks>
    public void Configure(LssAddress lssAddress, byte? newNodeId = null, BaudRate? newBaudRate = null) =>
        AsyncContext.Run(() => ConfigureAsync(lssAddress, newNodeId, newBaudRate));

    /// <summary>
    /// Configures a CANopen node (slave device) in LSS configuration state.
    /// </summary>
    /// <param name="lssAddress">LSS address identifying the device.</param>
    /// <param name="newNodeId">The new node identifier, or null to keep the current identifier.</param>
    /// <param name="newBaudRate">The new baud rate, or null to keep the current baud rate.</param>
    /// <exception cref="LssException">
    /// Thrown when the configuration setup failed.
    /// </exception>
    /// <remarks>Contrary to UCCCB-1464 the device is not set into state <see cref="LssSlaveState.Operational"/> anymore.</remarks>
    public async Task ConfigureAsync(LssAddress lssAddress, byte? newNodeId = null, BaudRate? newBaudRate = null)
    {
        // Nothing to change means nothing is sent, not even the store command.
        if (!newNodeId.HasValue && !newBaudRate.HasValue)
        {
            return;
        }

        // One configuration at a time per channel, since all exchanges share the same receive
        // queue and identifiers.
        using (await _mutex.LockAsync())
        {
            try
            {
                // The global switch gets no reply, so only the fixed delay separates it from the
                // selective switch that follows.
                await SwitchStateGlobal(LssSlaveState.Waiting);
                await SwitchStateToConfiguration(lssAddress);

                if (newNodeId.HasValue)
                {
                    await SetNodeIdForConfigurationDevices(newNodeId.Value);
                }

                if (newBaudRate.HasValue)
                {
                    await SetBaudRateForConfigurationDevices(newBaudRate.Value);
                }

                // Stored once after both settings, so a failure in either setting leaves nothing
                // stored.
                await StoreConfigurationForConfigurationDevice();
            }
            catch (Exception ex)
            {
                // Every failure, including a reply timeout, surfaces as LssException with the
                // original as inner exception.
                throw new LssException($"Error while configuring device with LSS address {lssAddress}", ex);
            }
        }
    }

    private async Task StoreConfigurationForConfigurationDevice()
    {
        Logger.LogMethodEnter();
        // The subscription is opened before the request is sent so a fast reply on identifier 2020
        // is not missed, and is disposed when the method returns.
        using var _ = _canChannel.Subscribe(EnqueueReceivedFrame, new CanMessageIdFilter(2020));
        const byte command = 0x17;
        // Every request goes out on identifier 2021 and every reply is expected on 2020; the frame
        // is always eight bytes with unused bytes zero.
        _canChannel.Send(2021, new byte[] { command, 0, 0, 0, 0, 0, 0, 0 });

        var frame = await ReadNextFrame().ConfigureAwait(false);
        if (frame.Data[0] != command)
        {
            throw new LssException($"Response with wrong command specifier (expected: 0x{command:X}, actual: 0x{frame.Data[0]:X}");
        }

        // A non-zero second byte is the device's error code and the third byte is passed along as
        // additional error information.
        if (frame.Data[1] != 0)
        {
            throw new LssException<StoreConfigurationErrorCode>(frame.Data[1], frame.Data[2]);
        }
    }

    private async Task SetNodeIdForConfigurationDevices(byte nodeId)
    {
        Logger.LogMethodEnter(nodeId.ToString());
        using var _ = _canChannel.Subscribe(EnqueueReceivedFrame, new CanMessageIdFilter(2020));
        const byte command = 0x11;
        _canChannel.Send(2021, new byte[] { command, nodeId, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 });

        var frame = await ReadNextFrame().ConfigureAwait(false);
        if (frame.Data[0] != command)
        {
            throw new LssException($"Response with wrong command specifier (expected: 0x{command:X}, actual: 0x{frame.Data[0]:X}");
        }

        if (frame.Data[1] != 0)
        {
            throw new LssException<ConfigureNodeIdErrorCode>(frame.Data[1], frame.Data[2]);
        }
    }

    private async Task SetBaudRateForConfigurationDevices(BaudRate baudRate)
    {
        Logger.LogMethodEnter(baudRate.ToString());
        using var _ = _canChannel.Subscribe(EnqueueReceivedFrame, new CanMessageIdFilter(2020));
        const byte command = 0x13;
        // The bit rate is sent as a table index, not in kbit/s: 125 goes out as 4, 1000 as 0.
        _canChannel.Send(2021, new byte[] { command, 0x00, GetTableIndex(baudRate), 0x00, 0x00, 0x00, 0x00, 0x00 });

        var frame = await ReadNextFrame().ConfigureAwait(false);
        if (frame.Data[0] != command)
        {
            throw new LssException($"Response with wrong command specifier (expected: 0x{command:X}, actual: 0x{frame.Data[0]:X}");
        }

        if (frame.Data[1] != 0)
        {
            throw new LssException<ConfigureBitTimingErrorCode>(frame.Data[1], frame.Data[2]);
        }
    }

    private async Task SwitchStateToConfiguration(LssAddress lssAddress)
    {
        Logger.LogMethodEnter(lssAddress.ToString());
        using var _ = _canChannel.Subscribe(EnqueueReceivedFrame, new CanMessageIdFilter(2020));
        // The four identity values are sent in this order with specifiers 0x40 to 0x43, each as
        // four bytes starting at byte 1.
        var requests = new[]
        {
            Tuple.Create<byte, byte[]>(0x40, VariableDataConverter.UIntegerToBytes(4, lssAddress.VendorId)),
            Tuple.Create<byte, byte[]>(0x41, VariableDataConverter.UIntegerToBytes(4, lssAddress.ProductCode)),
            Tuple.Create<byte, byte[]>(0x42, VariableDataConverter.UIntegerToBytes(4, lssAddress.RevisionNumber)),
            Tuple.Create<byte, byte[]>(0x43, VariableDataConverter.UIntegerToBytes(4, lssAddress.SerialNumber)),
        };
        // Only one reply is awaited after all four frames, so a device that answers early still
        // yields just one frame.
        foreach (var request in requests)
        {
            var dataFrame = new byte[8];
            dataFrame[0] = request.Item1;
            request.Item2.CopyTo(dataFrame, 1);
            _canChannel.Send(2021, dataFrame);
        }

        var frame = await ReadNextFrame().ConfigureAwait(false);
        // Only the specifier 0x44 is checked; any other first byte counts as no device selected.
        if (frame.Data[0] != 0x44)
        {
            throw new LssException("No valid response for switch state selective request");
        }
    }

    private async Task SwitchStateGlobal(LssSlaveState state)
    {
        Logger.LogMethodEnter(state.ToString());
        _canChannel.Send(2021, new[] { (byte)0x04, (byte)state, (byte)0x00, (byte)0x00, (byte)0x00, (byte)0x00, (byte)0x00, (byte)0x00 });
        // A fixed pause replaces a reply; with 30 ms each call to ConfigureAsync takes at least
        // that long.
        await Task.Delay(AfterSwitchStateGlobalDelay);
    }

    /// <summary>
    /// A BaudRate value outside the listed nine throws before anything is sent for the bit rate.
    /// </summary>
    private byte GetTableIndex(BaudRate baudRate) =>
        baudRate switch
        {
            BaudRate.BaudRate10 => 8,
            BaudRate.BaudRate20 => 7,
            BaudRate.BaudRate50 => 6,
            BaudRate.BaudRate100 => 5,
            BaudRate.BaudRate125 => 4,
            BaudRate.BaudRate250 => 3,
            BaudRate.BaudRate500 => 2,
            BaudRate.BaudRate800 => 1,
            BaudRate.BaudRate1000 => 0,
            _ => throw new ArgumentOutOfRangeException(nameof(baudRate), baudRate, null),
        };

    /// <summary>
    /// Each read waits at most two seconds and then throws OperationCanceledException.
    /// </summary>
    private Task<CanFrame> ReadNextFrame() =>
        _buffer.DequeueAsync(new CancellationTokenSource(CommunicationTimeout).Token);

    /// <summary>
    /// Runs on the channel's receive path; it only queues the frame and does not check it.
    /// </summary>
    private void EnqueueReceivedFrame(Signals.Sample<CanFrame> sample) => _buffer.Enqueue(sample.Value);
}
