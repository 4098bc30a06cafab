/*
 * Wraps one channel API of a CAN adapter as a device. Initialize attaches handlers to the API's
 * received, sent and state events; the handlers stamp each frame with the local clock and publish
 * it on ReceiveSignal or TransmitSignal. DeInitialize detaches them again, so the streams carry
 * frames only in between. Subscribers read filtered frames from ReceiveSignal, and Send builds a
 * transmit frame and hands it to the API. Bit rate, state and use by another program are read
 * straight from the API, and the device managers are asked for sub devices on every read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using Ralrarex.Common.Import.CanOpen;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.Signals;

namespace Ralrarex.Common.Devices.Can;

/// <summary>
/// One channel of a CAN interface over its driver's channel API. While initialized, the frames the
/// API reports received go to the receive stream (and so to the subscribers whose filters they
/// pass), those it reports sent to the transmit stream. Its sub devices are the devices the CAN
/// device managers find on it.
/// </summary>
public class CanChannel : ICanChannel
{
    private readonly ICanChannelApi _channelApi;
    private readonly Lazy<IEnumerable<ICanDeviceManager>> _canDeviceManagers;

    public CanChannel(ICanInterface canInterface, ICanChannelApi channelApi, Lazy<IEnumerable<ICanDeviceManager>> canDeviceManagers)
    {
        _channelApi = channelApi;
        _canDeviceManagers = canDeviceManagers;
        Device = canInterface;
        // A channel API without a name is called by its index, e.g. "Channel 1". The id joins the
        // interface's id and the index, e.g. "X_1" for an interface with id X, so channels of
        // different interfaces get different ids.
        Identity = new CanChannelIdentity(channelApi.Name ?? $"Channel {channelApi.Index}",
            $"{canInterface.Identity.UniqueId}_{channelApi.Index}", channelApi.Index);
    }

    public event EventHandler DeInitializing;

    public event EventHandler<BaudRateChangedEventArgs> BaudRateChanged;

    public event EventHandler StateChanged;

    public IIdentity Identity { get; }

    /// <summary>
    /// The managers are resolved on first use and asked again on each read. ToList fixes the
    /// result, so it cannot change while a caller enumerates it.
    /// </summary>
    public IEnumerable<IDevice> SubDevices => _canDeviceManagers.Value.SelectMany(manager => manager.GetDevicesByChannel(this)).ToList();

    public string Id => Identity.UniqueId;

    public string Name => Identity.Name;

    /// <summary>
    /// The CAN interface the channel belongs to.
    /// </summary>
    public IDevice Device { get; set; }

    public DeviceState State => _channelApi.State;

    public CanReceiveStream ReceiveSignal { get; } = new CanReceiveStream();

    public CanTransmitStream TransmitSignal { get; } = new CanTransmitStream();

    public bool IsAlreadyInUse => _channelApi.IsAlreadyInUse;

    public IEnumerable<BaudRate> SupportedBaudRates => _channelApi.SupportedBaudRates;

    public BaudRate CurrentBaudRate
    {
        get => _channelApi.CurrentBaudRate;
        set
        {
            _channelApi.CurrentBaudRate = value;
            // Raised after every set, even when the new value equals the old one.
            BaudRateChanged?.Invoke(this, new BaudRateChangedEventArgs());
        }
    }

    public bool CanDetectBaudRate => _channelApi.CanDetectBaudRate;

    /// <summary>
    /// A channel another program uses keeps its bit rate.
    /// </summary>
    public bool CanChangeCurrentBaudRate => !IsAlreadyInUse;

    public IEnumerable<ISignal> GetSignals()
    {
        return Enumerable.Empty<ISignal>();
    }

    public bool DetectBaudRate()
    {
        var detected = _channelApi.DetectBaudRate();
        if (detected)
        {
            // Listeners hear of a new bit rate only when detection succeeded; a failed detection
            // raises nothing.
            BaudRateChanged?.Invoke(this, new BaudRateChangedEventArgs());
        }

        return detected;
    }

    public void Initialize()
    {
        _channelApi.CanFrameReceived += ChannelApi_CanFrameReceived;
        _channelApi.CanFrameSent += ChannelApi_CanFrameSent;
        _channelApi.StateChanged += ChannelApi_StateChanged;
    }

    public void DeInitialize()
    {
        // Raised while the handlers are still attached, before they are removed below.
        DeInitializing?.Invoke(this, EventArgs.Empty);
        _channelApi.CanFrameReceived -= ChannelApi_CanFrameReceived;
        _channelApi.CanFrameSent -= ChannelApi_CanFrameSent;
        _channelApi.StateChanged -= ChannelApi_StateChanged;
    }

    public void Reset()
    {
        _channelApi.Reset();
    }

    public void Send(uint id, byte[] data)
    {
        Send(id, data, out _);
    }

    public void Send(uint id, byte[] data, out Sample<CanFrame> sentFrame, bool extendedCanFrame = false)
    {
        // The timestamp is 0 and the DLC is the payload length, e.g. 8 bytes give DLC 8. The
        // payload must not be null, since its Length is read here.
        var frame = CanFrame.CreateTransmitDataFrame(id, 0, data.Length, data, extendedCanFrame);
        _channelApi.Transmit(frame);
        // The sample's time is taken from the local clock after Transmit has returned.
        sentFrame = new Sample<CanFrame>(frame, DateTime.Now);
    }

    public IDisposable Subscribe(IObserver<Sample<CanFrame>> observer, params IFilter<CanFrame>[] filters)
    {
        // A frame reaches the observer only if every filter accepts it. With no filters, All is
        // true for the empty array, so every received frame passes. Disposing the result ends the
        // subscription.
        return ReceiveSignal.Where(sample => filters.All(filter => filter.Evaluate(sample.Value))).Subscribe(observer);
    }

    public IDisposable Subscribe(Action<Sample<CanFrame>> onNext, params IFilter<CanFrame>[] filters)
    {
        return Subscribe(Observer.Create(onNext), filters);
    }

    private void ChannelApi_CanFrameReceived(object sender, CanFrameReceivedEventArgs e)
    {
        ReceiveSignal.Publish(new Sample<CanFrame>(e.CanFrame, DateTime.Now));
    }

    private void ChannelApi_CanFrameSent(object sender, CanFrameSentEventArgs e)
    {
        TransmitSignal.Publish(new Sample<CanFrame>(e.CanFrame, DateTime.Now));
    }

    private void ChannelApi_StateChanged(object sender, EventArgs e)
    {
        StateChanged?.Invoke(this, EventArgs.Empty);
    }
}
