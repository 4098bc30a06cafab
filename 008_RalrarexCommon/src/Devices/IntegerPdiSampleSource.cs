/*
 * Publishes each change in an integer process variable's value as a double sample, stamped with
 * the elapsed seconds supplied by the base class.
 */
using Ralrarex.Common.Devices.IoLink.ProcessVariableSpecialisation;
using Ralrarex.Common.Sampling;

namespace Ralrarex.Common.Devices
{
    public class IntegerPdiSampleSource : PdiSampleSource<double>
    {
        public IntegerPdiSampleSource(IntegerProcessVariable pv) : base(pv)
        {
        }

        protected override void ValueChanged(double tSeconds, ProcessVariable pv)
        {
            RaiseSamplesChanged(new SamplesChangedEventArgs<double, double>(tSeconds, ((IntegerProcessVariable)pv).Value));
        }
    }
}
