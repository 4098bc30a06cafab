using System;
using System.Collections.Generic;
using System.Linq;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc
{
    /// <summary>
    /// Limits to several allowed ranges: a value inside one of them passes, any other is held to
    /// the nearest bound of the range closest to it. Min and Max are the outer bounds.
    /// </summary>
    public class NumericMultiLimiter : INumericLimiter
    {
        public NumericMultiLimiter(IEnumerable<NumericLimiter> limiters)
        {
            LimiterList = limiters.ToList();
        }

        public IEnumerable<NumericLimiter> LimiterList { get; }

        /// <inheritdoc />
        public bool ValuesHaveBeenSet => LimiterList.Any(limiter => limiter.ValuesHaveBeenSet);

        /// <summary>
        /// The lowest bound of all ranges; setting it moves the lowest range's bound.
        /// </summary>
        public double Min
        {
            get => LimiterList.Min(limiter => limiter.Min);
            set => LimiterList.OrderBy(limiter => limiter.Min).First().Min = value;
        }

        /// <summary>
        /// The highest bound of all ranges; setting it moves the highest range's bound.
        /// </summary>
        public double Max
        {
            get => LimiterList.Max(limiter => limiter.Max);
            set => LimiterList.OrderBy(limiter => limiter.Max).Last().Max = value;
        }

        /// <inheritdoc />
        public bool Limit(long unlimitedValue, double factor, double offset, out long limitedValue)
        {
            var results = LimiterList.Select(limiter => (Converted: limiter.Limit(unlimitedValue, factor, offset, out long value), Value: value))
                                     .Where(result => result.Converted)
                                     .ToList();
            limitedValue = results.Select(result => result.Value)
                                  .OrderBy(value => Math.Abs((double)value - unlimitedValue))
                                  .FirstOrDefault();
            return results.Any();
        }

        /// <inheritdoc />
        public bool Limit(float unlimitedValue, double factor, double offset, out float limitedValue)
        {
            var results = LimiterList.Select(limiter => (Converted: limiter.Limit(unlimitedValue, factor, offset, out float value), Value: value))
                                     .Where(result => result.Converted)
                                     .ToList();
            limitedValue = results.Select(result => result.Value)
                                  .OrderBy(value => Math.Abs((double)value - unlimitedValue))
                                  .FirstOrDefault();
            return results.Any();
        }
    }
}
