using System.ComponentModel;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.RangeCalculators
{
    /// <summary>
    /// Interface for the dashboard gauge auto range calculator
    /// </summary>
    public interface IAutoRangeCalculator : INotifyPropertyChanged
    {
        /// <summary>
        /// Minimum lower bound
        /// </summary>
        double? MinLowerBound { get; set; }
        /// <summary>
        /// Maximum upper bound
        /// </summary>
        double? MaxUpperBound { get; set; }
        /// <summary>
        /// Returns the bounds
        /// </summary>
        (double? LowerBound, double? UpperBound) Bounds { get; }
        /// <summary>
        /// Updates the range limits if necessary
        /// </summary>
        /// <param name="value">value to validate</param>
        void UpdateBounds(double value);
        /// <summary>
        /// Resets the bounds to the initial one
        /// </summary>
        /// <param name="initialLowerBound">Initial lower bound</param>
        /// <param name="initialUpperBound">Initial upper bound</param>
        void Reset(double? initialLowerBound = null, double? initialUpperBound = null);
        /// <summary>
        /// Suspends the range calculator
        /// </summary>
        void Suspend();
        /// <summary>
        /// Resumes the range calculator
        /// </summary>
        void Resume();
    }
}
