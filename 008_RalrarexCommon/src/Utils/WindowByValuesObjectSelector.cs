using System;
using System.Linq;

namespace Ralrarex.Common.Utils
{
    /// <summary>
    /// Picks one object while every value's magnitude lies in a window (or is zero), the other
    /// where one lies outside, e.g. a number format for an axis range.
    /// </summary>
    public class WindowByValuesObjectSelector<T> : IByValuesObjectSelector<T>
    {
        private readonly T _insideObject;
        private readonly double _lowerThreshold;
        private readonly T _outsideObject;
        private readonly double _upperThreshold;

        public WindowByValuesObjectSelector(double lowerThreshold, double upperThreshold, T insideObject, T outsideObject)
        {
            _lowerThreshold = lowerThreshold;
            _upperThreshold = upperThreshold;
            _insideObject = insideObject;
            _outsideObject = outsideObject;
        }

        public T GetObject(params double[] values)
        {
            return values.Select(Math.Abs).All(v => v == 0 || (v >= _lowerThreshold && v <= _upperThreshold))
                ? _insideObject
                : _outsideObject;
        }
    }
}
