using System;
using System.Reactive.Subjects;
using Ralrarex.Common.Signals;

namespace Ralrarex.Common.Devices.Can;

/// <summary>
/// The frames of one direction of a CAN channel, as timestamped samples; subscribers get each
/// frame the channel publishes after they subscribed.
/// </summary>
public abstract class CanFrameStream : IObservable<Sample<CanFrame>>
{
    private readonly Subject<Sample<CanFrame>> _subject = new();

    public IDisposable Subscribe(IObserver<Sample<CanFrame>> observer) => _subject.Subscribe(observer);

    public void Publish(Sample<CanFrame> sample) => _subject.OnNext(sample);
}

/// <summary>
/// Frames the channel received.
/// </summary>
public class CanReceiveStream : CanFrameStream
{
}

/// <summary>
/// Frames the channel sent.
/// </summary>
public class CanTransmitStream : CanFrameStream
{
}

public class BaudRateChangedEventArgs : EventArgs
{
}
