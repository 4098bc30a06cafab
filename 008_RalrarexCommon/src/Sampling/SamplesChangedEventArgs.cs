/*
 * Event data carrying one sample built from the given X and Y.
 */
using System;

namespace Ralrarex.Common.Sampling
{
    public class SamplesChangedEventArgs<Tx, Ty> : EventArgs
    {
        public SamplesChangedEventArgs(Tx x, Ty y)
        {
            Sample = new Sample<Tx, Ty>(x, y);
        }
        public Sample<Tx, Ty> Sample { get; }
    }
}
