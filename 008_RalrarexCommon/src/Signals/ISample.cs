/*
 * Covariant sample that carries a value with its acquisition time and extends the non-generic
 * ISample.
 */
using System;

namespace Ralrarex.Common.Signals
{
    public interface ISample<out T> : ISample
    {
        DateTime AcquisitionTime { get; }
        T Value { get; }
    }
}
