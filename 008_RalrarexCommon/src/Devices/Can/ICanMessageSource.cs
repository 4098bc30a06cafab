using System;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.Signals;

namespace Ralrarex.Common.Devices.Can;

/// <summary>
/// Source of CAN frames; every subscription must be disposed to stop delivery.
/// </summary>
public interface ICanMessageSource
{
    /// <summary>
    /// Subscribe for incoming CAN messages of a CAN Channel.
    /// </summary>
    /// <param name="observer"></param>
    /// <param name="filters"></param>
    /// <returns>An IDisposable to be used to stop the subscription.</returns>
    public IDisposable Subscribe(IObserver<Sample<CanFrame>> observer, params IFilter<CanFrame>[] filters);

    /// <summary>
    /// Subscribe for incoming CAN messages of a CAN Channel.
    /// </summary>
    /// <param name="onNext"></param>
    /// <param name="filters"></param>
    /// <returns>An IDisposable to be used to stop the subscription.</returns>
    public IDisposable Subscribe(Action<Sample<CanFrame>> onNext, params IFilter<CanFrame>[] filters);
}
