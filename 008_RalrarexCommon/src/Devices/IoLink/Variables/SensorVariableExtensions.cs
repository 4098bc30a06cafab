/*
 * Untyped access to sensor variables whose value type is known only at run time. Each method tests
 * the variable against the supported typed interfaces in a fixed order (float, bool, string,
 * ulong, long, byte array, DateTime, TimeSpan) and runs the matching branch, using Convert for
 * loose conversions. A variable of any other value type, including composite ones, gets null from
 * the getters and false from SetValue. ValueEquals returns true for such a variable only against
 * null. ExtractCompositeAndPlainVariables separates composite variables from the rest.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrarex.Common.Devices.Variables;

namespace Ralrarex.Common.Devices.IoLink.Variables
{
    public static class SensorVariableExtensions
    {
        /// <summary>
        /// Returns the value boxed as object, so a null nullable comes back as null.
        /// </summary>
        public static object GetValue(this ISensorVariable variable)
        {
            if (variable is ISensorVariable<float?> floatVariable)
            {
                return floatVariable.Value;
            }
            if (variable is ISensorVariable<bool?> boolVar)
            {
                return boolVar.Value;
            }
            if (variable is ISensorVariable<string> stringVar)
            {
                return stringVar.Value;
            }
            if (variable is ISensorVariable<ulong?> ulongVar)
            {
                return ulongVar.Value;
            }
            if (variable is ISensorVariable<long?> longVar)
            {
                return longVar.Value;
            }
            if (variable is ISensorVariable<byte[]> byteArrVar)
            {
                return byteArrVar.Value;
            }
            if (variable is ISensorVariable<DateTime?> dateTimeVar)
            {
                return dateTimeVar.Value;
            }
            if (variable is ISensorVariable<TimeSpan?> timeSpanVar)
            {
                return timeSpanVar.Value;
            }

            return null;
        }

        /// <summary>
        /// Returns true when the value was converted and assigned. It returns false when the
        /// variable type is unsupported or the conversion throws; the exception is swallowed.
        /// </summary>
        public static bool SetValue(this ISensorVariable variable, object value)
        {
            if (variable is ISensorVariable<float?> floatVar)
            {
                try
                {
                    // Convert maps null to 0 here, so SetValue(null) stores 0f rather than
                    // clearing the value. A string such as "1.5" is parsed with the current
                    // culture.
                    floatVar.Value = Convert.ToSingle(value);
                    return true;
                }
                catch
                {
                    return false;
                }
            }
            if (variable is ISensorVariable<bool?> boolVar)
            {
                try
                {
                    // Accepts booleans, numbers (nonzero is true) and the strings "True" or
                    // "False" in any case; other strings throw and give false.
                    boolVar.Value = Convert.ToBoolean(value);
                    return true;
                }
                catch
                {
                    return false;
                }
            }
            if (variable is ISensorVariable<string> stringVar)
            {
                try
                {
                    stringVar.Value = Convert.ToString(value);
                    return true;
                }
                catch
                {
                    return false;
                }
            }
            if (variable is ISensorVariable<ulong?> ulongVar)
            {
                try
                {
                    // Negative or too large numbers throw OverflowException, so SetValue(-1)
                    // returns false. Fractional values are rounded to the nearest integer, with
                    // halves going to the even one.
                    ulongVar.Value = Convert.ToUInt64(value);
                    return true;
                }
                catch
                {
                    return false;
                }
            }
            if (variable is ISensorVariable<long?> longVar)
            {
                try
                {
                    // Same rounding as above: 2.5 becomes 2 and 3.5 becomes 4.
                    longVar.Value = Convert.ToInt64(value);
                    return true;
                }
                catch
                {
                    return false;
                }
            }
            if (variable is ISensorVariable<byte[]> byteArrVar)
            {
                // Byte arrays and TimeSpan get no conversion. Only an instance of exactly that
                // type is accepted, and null returns false.
                if (value is byte[] byteArr)
                {
                    byteArrVar.Value = byteArr;
                    return true; 
                }
                return false;
            }
            if (variable is ISensorVariable<DateTime?> dateTimeVar)
            {
                try
                {
                    dateTimeVar.Value = Convert.ToDateTime(value);
                    return true;
                }
                catch
                {
                    return false;
                }
            }
            if (variable is ISensorVariable<TimeSpan?> timeSpanVar)
            {
                if (value is TimeSpan timeSpan)
                {
                    timeSpanVar.Value = timeSpan;
                    return true;
                }
                return false;
                
            }

            return false;
        }

        public static bool ValueEquals(this ISensorVariable variable, object value)
        {
            var variableValue = GetValue(variable);

            // Two nulls are equal; a null variable value against a non-null argument is not.
            if (variableValue == null && value == null)
            {
                return true;
            }

            if (variableValue == null)
            {
                return false;
            }


            // From here the variable value is known to be non-null, so the .Value accesses below
            // always have a value.
            if (variable is ISensorVariable<float?> floatVar)
            {
                try
                {
                    var floatValue = Convert.ToSingle(value);
                    // Nullable Equals uses float.Equals, which treats NaN as equal to NaN, unlike
                    // the == used by the float variable's setter.
                    return floatVar.Value.Equals(floatValue);
                }
                catch
                {
                    return false;
                }
            }
            if (variable is ISensorVariable<bool?> boolVar)
            {
                try
                {
                    var boolValue = Convert.ToBoolean(value);
                    return boolVar.Value.Equals(boolValue);
                }
                catch
                {
                    return false;
                }
            }
            if (variable is ISensorVariable<string> stringVar)
            {
                try
                {
                    var stringValue = Convert.ToString(value);
                    // string.Equals compares ordinally and case-sensitively, so "abc" does not
                    // equal "ABC".
                    return stringVar.Value.Equals(stringValue);
                }
                catch
                {
                    return false;
                }
            }
            if (variable is ISensorVariable<ulong?> ulongVar)
            {
                try
                {
                    var ulongValue = Convert.ToUInt64(value);
                    // Arguments Convert cannot map, such as -1 for an unsigned variable, throw and
                    // give false rather than an error.
                    return ulongVar.Value.Equals(ulongValue);
                }
                catch
                {
                    return false;
                }
            }
            if (variable is ISensorVariable<long?> longVar)
            {
                try
                {
                    var longValue = Convert.ToInt64(value);
                    return longVar.Value.Equals(longValue);
                }
                catch
                {
                    return false;
                }
            }
            if (variable is ISensorVariable<byte[]> byteArrVar)
            {
                if (value is byte[] byteArr)
                {
                    // Arrays are compared element by element, so two distinct arrays with equal
                    // contents match.
                    return byteArrVar.Value.SequenceEqual(byteArr);
                }
                return false;
            }
            if (variable is ISensorVariable<DateTime?> dateTimeVar)
            {
                try
                {
                    var dateTimeValue = Convert.ToDateTime(value);
                    // Convert.ToDateTime parses strings with the current culture. DateTime
                    // equality compares ticks only and ignores Kind.
                    return dateTimeVar.Value.Equals(dateTimeValue);
                }
                catch
                {
                    return false;
                }
            }
            if (variable is ISensorVariable<TimeSpan?> timeSpanVar)
            {
                // A TimeSpan argument is compared by value; any other type, including a string, is
                // unequal.
                if (value is TimeSpan timeSpan)
                {
                    return timeSpanVar.Value.Equals(timeSpan);
                }
                return false;

            }

            return false;

        }

        /// <summary>
        /// Mirrors GetValue but asks each typed variable for its default, boxed as object.
        /// </summary>
        public static object GetDefaultValue(this ISensorVariable variable)
        {

            if (variable is ISensorVariable<float?> floatVariable)
            {
                return floatVariable.GetDefaultValue();
            }
            if (variable is ISensorVariable<bool?> boolVar)
            {
                return boolVar.GetDefaultValue();
            }
            if (variable is ISensorVariable<string> stringVar)
            {
                return stringVar.GetDefaultValue();
            }
            if (variable is ISensorVariable<ulong?> ulongVar)
            {
                return ulongVar.GetDefaultValue();
            }
            if (variable is ISensorVariable<long?> longVar)
            {
                return longVar.GetDefaultValue();
            }
            if (variable is ISensorVariable<byte[]> byteArrVar)
            {
                return byteArrVar.GetDefaultValue();
            }
            if (variable is ISensorVariable<DateTime?> dateTimeVar)
            {
                return dateTimeVar.GetDefaultValue();
            }
            if (variable is ISensorVariable<TimeSpan?> timeSpanVar)
            {
                return timeSpanVar.GetDefaultValue();
            }

            return null;
        }

        /// <summary>
        /// Splits variables into those made of element variables (arrays, records) and plain ones.
        /// </summary>
        public static (List<ISensorVariable<IEnumerable<ISensorVariable>>> compositeVariables, List<ISensorVariable> plainVariables) ExtractCompositeAndPlainVariables(this IEnumerable<ISensorVariable> variables)
        {
            // Keyed on whether the variable's value is a sequence of element variables. A missing
            // key yields an empty sequence, so both lists always exist, and each keeps the source
            // order.
            var lookup = variables.ToLookup(v => v is ISensorVariable<IEnumerable<ISensorVariable>>);
            return (lookup[true].Cast<ISensorVariable<IEnumerable<ISensorVariable>>>().ToList(), lookup[false].ToList());
        }
    }
}
