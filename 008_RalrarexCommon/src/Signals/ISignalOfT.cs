using System;

namespace Ralrarex.Common.Signals
{
    /// <summary>
    /// A signal whose samples carry values of type T; subscribers get each sample as it comes.
    /// </summary>
    public interface ISignal<T> : ISignal, IObservable<Sample<T>>
    {
    }
}
