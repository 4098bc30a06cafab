using System;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json;

namespace Ralrarex.Common.Configuration
{
    /// <summary>
    /// A configuration as it is stored: with the hash of its class's shape, written first, so a
    /// configuration stored by an older shape of the class is known when it is read (and migrated).
    /// </summary>
    public class ConfigContainer<T>
    {
        [JsonProperty(Order = 0)]
        public string ConfigurationClassHashCode { get; set; }

        [JsonProperty(Order = 1)]
        public T Configuration { get; set; }
    }

    /// <summary>
    /// The hash of a configuration class's shape: its name and its public members with their types,
    /// nested configuration types included (SHA-384, hex).
    /// </summary>
    public static class ConfigurationClassHash
    {
        public static string Of(Type type)
        {
            var shape = new StringBuilder();
            Describe(type, shape, 0);
            using var sha = SHA384.Create();
            return Convert.ToHexString(sha.ComputeHash(Encoding.UTF8.GetBytes(shape.ToString())));
        }

        private static void Describe(Type type, StringBuilder shape, int depth)
        {
            shape.Append(type.Name).Append('{');
            if (depth < 4 && type.IsClass && type != typeof(string) && type.Namespace?.StartsWith("System") != true)
            {
                foreach (var member in type.GetMembers(BindingFlags.Public | BindingFlags.Instance)
                             .Where(m => m is PropertyInfo || m is FieldInfo).OrderBy(m => m.Name, StringComparer.Ordinal))
                {
                    shape.Append(member.Name).Append(':');
                    var memberType = member is PropertyInfo property ? property.PropertyType : ((FieldInfo)member).FieldType;
                    Describe(memberType.IsGenericType ? memberType.GetGenericArguments().Last() : memberType.GetElementType() ?? memberType, shape, depth + 1);
                    shape.Append(';');
                }
            }

            shape.Append('}');
        }
    }
}
