/*
 * Named source of Tx/Ty samples. Its public RaiseSamplesChanged lets any holder fire SampleChanged
 * with the typed event args.
 */
namespace Ralrarex.Common.Sampling
{
    public interface ISampleSource<Tx, Ty>
    {
        event SamplesChangedEventHandler<Tx, Ty> SampleChanged;

        string Name { get; }

        void RaiseSamplesChanged(SamplesChangedEventArgs<Tx, Ty> args);
    }

    public delegate void SamplesChangedEventHandler<Tx, Ty>(object sender, SamplesChangedEventArgs<Tx, Ty> args);
}
