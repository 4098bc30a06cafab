/*
 * Adapts a value from one type to another and reports both types as Type objects.
 */
using System;

namespace Ralrarex.Common.Signals
{
    public interface ISignalAdapter<in T1, out T2>
    {
        Type From { get; }
        Type To { get; }
        T2 Adapt(T1 value);
    }
}
