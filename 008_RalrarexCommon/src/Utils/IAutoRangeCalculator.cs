/*
 * Keeps nullable lower and upper bounds that are updated one value at a time, within optional
 * limits for the lowest lower bound and the highest upper bound. It can be reset to initial
 * bounds, suspended and resumed, and it raises property-change notifications.
 */
using System.ComponentModel;

namespace Ralrarex.Common.Utils
{
    public interface IAutoRangeCalculator : INotifyPropertyChanged
    {
        double? MinLowerBound { get; set; }

        double? MaxUpperBound { get; set; }

        (double?, double?) Bounds { get; }

        void UpdateBounds(double value);

        void Reset(double? initialLowerBound = default, double? initialUpperBound = default);

        void Suspend();

        void Resume();
    }
}
