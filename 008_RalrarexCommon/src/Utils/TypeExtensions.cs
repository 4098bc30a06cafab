using System;
using System.Linq;

namespace Ralrarex.Common.Utils
{
    public static class TypeExtensions
    {
        /// <summary>
        /// Whether the type is a nullable value type (int?, bool?, ...).
        /// </summary>
        public static bool IsNullableType(this Type type)
        {
            return type != null && Nullable.GetUnderlyingType(type) != null;
        }

        /// <summary>
        /// The interfaces the type implements that none of its other interfaces (nor its base type)
        /// brings along: those it declares for itself.
        /// </summary>
        public static Type[] GetMinimalInterfaces(this Type type)
        {
            var interfaces = type.GetInterfaces();
            return interfaces
                .Where(i => !interfaces.Any(other => other != i && i.IsAssignableFrom(other)))
                .Where(i => type.BaseType == null || !i.IsAssignableFrom(type.BaseType))
                .ToArray();
        }
    }
}
