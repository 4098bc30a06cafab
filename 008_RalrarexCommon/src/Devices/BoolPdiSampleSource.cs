/*
 * Forwards each value change of a boolean process variable as a sample event holding the change
 * time in seconds and the new value.
 */
using Ralrarex.Common.Devices.IoLink.ProcessVariableSpecialisation;
using Ralrarex.Common.Sampling;

namespace Ralrarex.Common.Devices
{
    public class BoolPdiSampleSource : PdiSampleSource<bool>
    {
        public BoolPdiSampleSource(BoolProcessVariable pv)
            : base(pv)
        {
        }

        protected override void ValueChanged(double tSeconds, ProcessVariable pv)
        {
            RaiseSamplesChanged(new SamplesChangedEventArgs<double, bool>(tSeconds, ((BoolProcessVariable)pv).Value));
        }
    }
}
