/*
 * Long parameter whose value is clamped into an inclusive interval, with Item1 as the lower and
 * Item2 as the upper bound, on writes and on reads alike.
 */
using System;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer
{
    public class RestrictedLongParameter : LongParameter
    {
        private readonly Tuple<long, long> _valueInterval;

        public RestrictedLongParameter(Tuple<long, long> valueInterval, string variableId, int subIndex) : base(variableId, subIndex)
        {
            _valueInterval = valueInterval;
        }

        public override long Value
        {
            get
            {
                // Reading stores the clamped value back through the base setter before returning
                // it, so a value outside the interval is replaced on first read.
                base.Value = RestrictValueIfNecessary(base.Value);
                return base.Value;
            }
            set { base.Value = RestrictValueIfNecessary(value); }
        }

        private long RestrictValueIfNecessary(long value)
        {
            // For example, with interval (0, 100), -5 gives 0, 50 stays 50 and 120 gives 100. If
            // Item1 exceeds Item2, values below Item1 give Item1 and all others give Item2.
            if (value < _valueInterval.Item1)
            {
                return _valueInterval.Item1;
            }

            return value <= _valueInterval.Item2
                ? value
                : _valueInterval.Item2;
        }
    }
}
