/*
 * Reads details of a signal content source: bit length, sub-index and descriptor index from its
 * metadata, and a label for its value type. Each metadata getter returns null when FirstOfType
 * finds no entry of the wanted type. GetBitlength also returns null when MetaData itself is null.
 */
using System;
using Ralrarex.Common.MetaData;
using Ralrarex.Common.Signals;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.DataSources;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Utils
{
    public static class ISignalContentSourceExtensions
    {
        public static int? GetBitlength(this ISignalContentSource signalContentSource)
        {
            return signalContentSource.MetaData?.FirstOfType<BitLengthMetaData>()?.BitLength;
        }

        public static int? GetSubIndex(this ISignalContentSource signalContentSource)
        {
            return signalContentSource.MetaData.FirstOfType<SubIndexMetaData>()?.SubIndex;
        }

        public static int? GetMdcDescriptorIndex(this ISignalContentSource signalContentSource)
        {
            return signalContentSource.MetaData.FirstOfType<MdcDescriptorIndexMetaData>()?.MdcDescriptorIndex;
        }

        public static string GetValueTypeDisplayName(this ISignalContentSource signalContentSource)
        {
            // Nullable types are unwrapped first, so they get the same label as the plain type;
            // for example uint? becomes uint and yields "UInteger".
            var valueType = signalContentSource.ValueType;

            if (TypeExtensions.IsNullableType(valueType))
                valueType = Nullable.GetUnderlyingType(valueType);

            if (valueType == typeof(float) || valueType == typeof(double) || valueType == typeof(decimal))
                return "Float";
            if (valueType == typeof(ushort) || valueType == typeof(uint) || valueType == typeof(ulong))
                return "UInteger";
            if (valueType == typeof(short) || valueType == typeof(int) || valueType == typeof(long))
                return "Integer";
            if (valueType == typeof(string))
                return "String";
            if (valueType == typeof(byte[]))
                return "Byte array";
            if (valueType == typeof(bool) || valueType == typeof(PdoBool))
                return "Boolean";

            // Types not listed above, such as byte, sbyte, char or DateTime, fall through to here.
            return "UNKNOWN";
        }
    }
}
