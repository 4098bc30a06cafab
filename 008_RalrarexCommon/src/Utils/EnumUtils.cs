using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;

namespace Ralrarex.Common.Utils
{
    /// <summary>
    /// Reads the attributes that label enum members: Description, Title, Tooltip, LongDescription
    /// and the physical quantity of a unit. A member without the attribute falls back to its name
    /// (Description, Title, LongDescription) or to null (Tooltip, physical quantity).
    /// </summary>
    public static class EnumUtils
    {
        public static TAttribute GetCustomAttribute<TAttribute>(this Enum value)
            where TAttribute : Attribute
        {
            var field = value?.GetType().GetField(value.ToString());
            return field?.GetCustomAttribute<TAttribute>(false);
        }

        public static string GetDescription(this Enum value)
        {
            return GetCustomAttribute<DescriptionAttribute>(value)?.Description ?? value?.ToString();
        }

        public static string GetTitle(this Enum value)
        {
            return GetCustomAttribute<TitleAttribute>(value)?.Title ?? value?.ToString();
        }

        public static string GetTooltip(this Enum value)
        {
            return GetCustomAttribute<TooltipAttribute>(value)?.Tooltip;
        }

        public static string GetLongDescription(this Enum value)
        {
            return GetCustomAttribute<LongDescriptionAttribute>(value)?.LongDescription ?? value?.ToString();
        }

        public static string GetPhysicalQuantity(this Enum value)
        {
            return GetCustomAttribute<PhysicalQuantityAttributes.PhysicalQuantityAttribute>(value)?.Name;
        }

        /// <summary>
        /// The unit a state flag stands for: a Unit as it is, another enum by its name, else None.
        /// </summary>
        public static Unit ToUnit(this Enum value)
        {
            return value is Unit unit ? unit : Enum.TryParse(value.ToString(), out Unit named) ? named : Unit.None;
        }

        /// <summary>
        /// True when the value has at least one of the flags set.
        /// </summary>
        public static bool HasAnyFlag(this Enum value, params Enum[] flags)
        {
            return flags.Any(value.HasFlag);
        }

        public static IEnumerable<T> GetEnumValues<T>()
            where T : Enum
        {
            return Enum.GetValues(typeof(T)).Cast<T>();
        }

        public static KeyValuePair<T, string>[] GetEnumValuesWithDescription<T>()
            where T : Enum
        {
            return GetEnumValues<T>().Select(v => new KeyValuePair<T, string>(v, v.GetDescription())).ToArray();
        }
    }
}
