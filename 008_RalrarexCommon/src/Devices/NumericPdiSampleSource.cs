/*
 * Turns changes of a signed or an unsigned integer process variable into double samples at the
 * elapsed time, so one source type serves both kinds.
 */
using Ralrarex.Common.Devices.IoLink.ProcessVariableSpecialisation;
using Ralrarex.Common.Sampling;

namespace Ralrarex.Common.Devices
{
    public class NumericPdiSampleSource : PdiSampleSource<double>
    {
        public NumericPdiSampleSource(IntegerProcessVariable pv) : base(pv)
        {
        }

        public NumericPdiSampleSource(UnsignedIntegerProcessVariable pv) : base(pv)
        {
        }

        /// <summary>
        /// The type tests pick the conversion on every call. A process variable of any other type
        /// produces no sample.
        /// </summary>
        protected override void ValueChanged(double tSeconds, ProcessVariable pv)
        {
            if (pv is IntegerProcessVariable integerPv)
            {
                RaiseSamplesChanged(new SamplesChangedEventArgs<double, double>(tSeconds, integerPv.Value));
            }
            else if (pv is UnsignedIntegerProcessVariable unsignedPv)
            {
                RaiseSamplesChanged(new SamplesChangedEventArgs<double, double>(tSeconds, unsignedPv.Value));
            }
        }
    }
}
