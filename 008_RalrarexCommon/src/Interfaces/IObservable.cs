/*
 * Extends System.IObservable with GetCurrent, which returns a T without subscribing.
 */
using System;

namespace Ralrarex.Common.Interfaces
{
    public interface IObservable<out T> : System.IObservable<T>
    {
        T GetCurrent();
    }
}
