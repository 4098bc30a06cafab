using System.Globalization;

namespace Ralrarex.Common.Import.IoLink.DataItem
{
    /// <summary>
    /// A named entry of a value list: a single value or a range of values.
    /// </summary>
    public abstract class AbstractValue : Ralrarex.Common.Import.DataItem.IAbstractValue
    {
        protected AbstractValue(string name)
        {
            Name = name;
        }

        public string Name { get; }

        /// <summary>
        /// False when the description gave the entry no name.
        /// </summary>
        public bool IsNameExplicitlySet => !string.IsNullOrEmpty(Name);

        /// <summary>
        /// True when the value, converted to the entry's own type, lies on this value or inside
        /// this range. A value that does not convert (text, overflow, a fraction for an integer
        /// type) is not contained.
        /// </summary>
        public abstract bool Contains(object value);

        protected static bool TryConvert<T>(object value, out T result)
        {
            result = default;
            var isIntegral = typeof(T) == typeof(long) || typeof(T) == typeof(ulong);
            if (value == null || isIntegral && value is float or double or decimal && System.Convert.ToDouble(value) % 1 != 0)
            {
                return false;
            }

            try
            {
                result = (T)System.Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);
                return true;
            }
            catch (System.Exception e) when (e is System.FormatException or System.OverflowException or System.InvalidCastException)
            {
                return false;
            }
        }
    }

    /// <summary>
    /// One named value, e.g. 0 "Off".
    /// </summary>
    public abstract class SingleValueBase : AbstractValue, Ralrarex.Common.Import.DataItem.ISingleValue
    {
        protected SingleValueBase(object value, string name) : base(name)
        {
            Value = value;
        }

        public object Value { get; }

        /// <summary>
        /// Compares with the text of a value, e.g. "0" or "True", ignoring case.
        /// </summary>
        public bool EqualsValue(string value)
        {
            return string.Equals(System.Convert.ToString(Value, CultureInfo.InvariantCulture), value, System.StringComparison.OrdinalIgnoreCase);
        }

        public object GetSortableValue()
        {
            return Value;
        }

        public override bool Contains(object value)
        {
            return Value switch
            {
                ulong u => TryConvert(value, out ulong v) && v == u,
                long l => TryConvert(value, out long v) && v == l,
                float f => TryConvert(value, out float v) && v == f,
                bool b => TryConvert(value, out bool v) && v == b,
                _ => false
            };
        }
    }

    public class UIntegerValueItem : SingleValueBase
    {
        public UIntegerValueItem(ulong value, string name) : base(value, name)
        {
        }
    }

    public class IntegerValueItem : SingleValueBase
    {
        public IntegerValueItem(long value, string name) : base(value, name)
        {
        }
    }

    public class FloatValueItem : SingleValueBase
    {
        public FloatValueItem(float value, string name) : base(value, name)
        {
        }
    }

    public class BoolValueItem : SingleValueBase
    {
        public BoolValueItem(bool value, string name) : base(value, name)
        {
        }
    }

    /// <summary>
    /// A named closed interval, bounds included.
    /// </summary>
    public abstract class ValueRange : AbstractValue
    {
        protected ValueRange(string name) : base(name)
        {
        }
    }

    public class UIntegerValueRange : ValueRange
    {
        public UIntegerValueRange(string name, ulong min, ulong max) : base(name)
        {
            Min = min;
            Max = max;
        }

        public ulong Min { get; }
        public ulong Max { get; }

        public bool IsInRange(ulong value) => value >= Min && value <= Max;

        public override bool Contains(object value) => TryConvert(value, out ulong v) && IsInRange(v);
    }

    public class IntegerValueRange : ValueRange
    {
        public IntegerValueRange(string name, long min, long max) : base(name)
        {
            Min = min;
            Max = max;
        }

        public long Min { get; }
        public long Max { get; }

        public bool IsInRange(long value) => value >= Min && value <= Max;

        public override bool Contains(object value) => TryConvert(value, out long v) && IsInRange(v);
    }

    public class FloatValueRange : ValueRange
    {
        public FloatValueRange(string name, float min, float max) : base(name)
        {
            Min = min;
            Max = max;
        }

        public float Min { get; }
        public float Max { get; }

        public bool IsInRange(float value) => value >= Min && value <= Max;

        public override bool Contains(object value) => TryConvert(value, out float v) && IsInRange(v);
    }
}
