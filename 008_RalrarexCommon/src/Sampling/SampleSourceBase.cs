/*
 * Base for named sample sources; subclasses call RaiseSamplesChanged, which does nothing when
 * SampleChanged has no subscribers and otherwise passes this as sender.
 */
namespace Ralrarex.Common.Sampling
{
    public abstract class SampleSourceBase<Tx, Ty> : ISampleSource<Tx, Ty>
    {
        protected SampleSourceBase(string name = "Unnamed")
        {
            Name = name;
        }

        public event SamplesChangedEventHandler<Tx, Ty> SampleChanged;

        public string Name { get; }

        public void RaiseSamplesChanged(SamplesChangedEventArgs<Tx, Ty> args)
        {
            SampleChanged?.Invoke(this, args);
        }
    }
}
