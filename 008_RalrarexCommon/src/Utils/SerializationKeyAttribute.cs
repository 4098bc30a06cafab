using System;

namespace Ralrarex.Common.Utils
{
    /// <summary>
    /// The text that stands for an enum member in a description file.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializationKeyAttribute : Attribute
    {
        public SerializationKeyAttribute(string key)
        {
            Key = key;
        }

        public string Key { get; }
    }
}
