/*
 * Turns an enum value into the text of its DescriptionAttribute, falling back to its name. It
 * returns null for non-enum types. A value matching no single named member gives a number or comma
 * list from ToString, finds no field, and is returned as that text.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;

namespace Lorsavo.Sdl.SdlClientLibrary.Utils
{
    public static class EnumHelper
    {
        public static string? GetDescription<T>(this T enumValue) where T : struct, IConvertible
        {
            if (!typeof(T).IsEnum) return null;

            var description = enumValue.ToString();
            var fieldInfo = enumValue.GetType().GetField(enumValue.ToString());

            if (fieldInfo != default)
            {
                var attrs = fieldInfo.GetCustomAttributes(typeof(DescriptionAttribute), true);

                if (attrs.Any())
                    description = ((DescriptionAttribute)attrs[0]).Description;

            }
            return description;
        }
    }
}
