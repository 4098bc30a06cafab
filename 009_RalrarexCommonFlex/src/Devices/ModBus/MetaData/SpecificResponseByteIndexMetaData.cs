/*
 * Holds an optional byte index within a register; when it is non-null, the factory replaces only
 * that byte of the register, and string writes accept only 0 or 1.
 */
using Ralrarex.Common.MetaData;

namespace Ralrarex.Common.Flex.Devices.ModBus.MetaData
{
    public class SpecificResponseByteIndexMetaData : IMetaData<byte?>
    {
        public SpecificResponseByteIndexMetaData(byte? specificResponseByteIndex)
        {
            SpecificResponseByteIndex = specificResponseByteIndex;
        }

        public byte? SpecificResponseByteIndex { get; }

        public byte? Value => SpecificResponseByteIndex;
    }
}
