using Ralrarex.Common.Import.DataItem;
using Ralrarex.Common.Import.IoLink.DataItem;
using Ralrarex.Common.MetaData;
using Ralrarex.Common.Utils;
using System;
using System.Linq;

namespace Ralrarex.Common.Flex.Devices.FlexCom
{
    internal class FlexDataEncoder
    {
        /// <summary>
        /// Extracts the bits for given item (indicated by bit offset and bitlength)
        /// and returns it.
        /// </summary>
        /// <param name="data">The raw data as byte array (LSB).</param>
        /// <param name="bitOffset">The variable's offset.</param>
        /// <param name="bitLength">The variable's bitlength.</param>        
        public static byte[] ExtractBits(byte[] data, int bitOffset, int bitLength)
        {
            // get relevant bits from byte array
            var extractBits = BitExtractor.Extract(data, bitOffset, bitLength);
            // return as much bytes as necessary for the data item, removing potential extra leading 0-bytes
            int actualBytesLength = (int)Math.Ceiling((double)bitLength / 8);
            // Keeps only ceil(bitLength / 8) bytes, so 12 bits give 2 bytes and 16 bits give 2;
            // any extra bytes from the extractor are dropped.
            return extractBits.Take(actualBytesLength).ToArray();
        }

        public static byte[] ExtractSubItemData(IDataItem item, byte[] data)
        {
            if (data is null)
            {
                // A null buffer yields an empty array instead of an exception, so callers get
                // nothing to decode rather than a failure.
                return Array.Empty<byte>();
            }

            var accessParameters = GetSubVariableAccessParameters(item);

            if (accessParameters is null)
            {
                return Array.Empty<byte>();
            }

            // The null check above never fires, because GetSubVariableAccessParameters throws on
            // missing metadata instead of returning null.
            return ExtractBits(data, accessParameters.Value.bitOffset, accessParameters.Value.bitLength);
        }

        public static VariableAccessParameters GetVariableAccessParameters(IDataItem dataItem)
        {
            VariableAccessParameters parameter = new VariableAccessParameters();

            if (dataItem is null)
            {
                throw new ArgumentNullException(nameof(dataItem), "Did not get a valid IDataItem.");
            }

            try
            {
                // for flex, we need to consider only full bytes as optional nibbles are interleaved with mandatory nibbles in the receiving data
                parameter.ByteSize = Convert.ToByte(dataItem.GetValue<BitLengthMetaData, int>() / 8);
                // Convert.ToByte and Convert.ToUInt16 throw OverflowException above 255 and 65535;
                // the catch below reports that as missing metadata too.
                parameter.AddressSpace = Convert.ToByte(dataItem.GetValue<AddressSpaceMetaData, int>());
                parameter.Address = Convert.ToUInt16(dataItem.GetValue<AddressMetaData, int>());
            }
            catch (Exception)
            {
                // Any failure, whether missing metadata or a value out of range, is rethrown as
                // this message and the inner exception is lost.
                throw new Exception("Necessary metadata information missing for reading variables.");
            }

            return parameter;
        }

        public static (int bitOffset, int bitLength)? GetSubVariableAccessParameters(IDataItem dataItem)
        {
            if (dataItem is null)
            {
                throw new ArgumentNullException(nameof(dataItem), "Did not get a valid IDataItem.");
            }

            int bitLength, bitOffset;
            try
            {
                bitLength = dataItem.GetValue<BitLengthMetaData, int>();
                bitOffset = dataItem.GetValue<BitOffsetMetaData, int>();
            }
            catch (Exception)
            {
                throw new Exception("Necessary metadata information missing for reading variables.");
            }

            // The tuple is ordered offset first, length second, which is the reverse of the order
            // the values are read in.
            return (bitOffset, bitLength);
        }
    }
}
