/*
 * Fixed display strings naming value types, such as "Byte array"; Unknown is written in upper
 * case, unlike the others.
 */
namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Utils
{
    public static class ValueTypeNames
    {
        public const string Float = "Float";
        public const string UInteger = "UInteger";
        public const string Integer = "Integer";
        public const string String = "String";
        public const string ByteArray = "Byte array";
        public const string Boolean = "Boolean";
        public const string Unknown = "UNKNOWN";
    }
}
