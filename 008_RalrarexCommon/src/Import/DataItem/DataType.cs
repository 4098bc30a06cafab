namespace Ralrarex.Common.Import.DataItem
{
    /// <summary>
    /// Data types
    /// We have to compare IoDD data types with .NET data type to enable data type converitibility
    /// Example: cannot compare System.UInt32 with IoDD UInteger
    /// The linq comparison considers the followings:
    ///  - from .NET System.Type.ToString()
    /// </summary>
    public enum DataType
    {
        /// <summary>
        /// First member, so an unset type is Undefined.
        /// </summary>
        Undefined,
        /// <summary>
        /// Stored as System.Boolean
        /// </summary>
        Boolean,
        /// <summary>
        /// Core: Stored as System.SByte, Int32 or Int64
        /// IoDD: VisibleStringT/Integer
        /// </summary>
        Integer,
        /// <summary>
        /// Core: Stored as System.Byte, UInt32, or UInt64
        /// </summary>
        UInteger,
        /// <summary>
        /// Core: Stored as System.Single
        /// </summary>
        Float,
        /// <summary>
        /// Core: Stored as System.Double
        /// </summary>
        Double,
        /// <summary>
        /// Core: Stored as System.String
        /// </summary>
        String,
        /// <summary>
        /// The types below have no stored type noted; check the code that uses them before relying
        /// on one.
        /// </summary>
        OctetString,
        Time,
        TimeSpan,
        Array,
        Record,
        /// <summary>
        /// Flex: a 24-bit signed value, for which no variable is made.
        /// </summary>
        SignedInt24 = Record + 1,
        /// <summary>
        /// Flex: a value made of bit fields, each a sub-item (ICompositeDataItem).
        /// </summary>
        Composite,
        /// <summary>
        /// Flex: arrays of integers, shown without an address of their own.
        /// </summary>
        IntegerArray,
        UIntegerArray,
    }
}
