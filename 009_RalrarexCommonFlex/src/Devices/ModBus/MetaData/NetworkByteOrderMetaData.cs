/*
 * Holds a network-byte-order flag; Value forwards IsNetworkByteOrder, and the flag is copied onto
 * the register item read for half-register writes.
 */
using Ralrarex.Common.MetaData;

namespace Ralrarex.Common.Flex.Devices.ModBus.MetaData
{
    public class NetworkByteOrderMetaData : IMetaData<bool>
    {
        public NetworkByteOrderMetaData(bool isNetworkByteOrder)
        {
            IsNetworkByteOrder = isNetworkByteOrder;
        }

        public bool IsNetworkByteOrder { get; }

        public bool Value => IsNetworkByteOrder;
    }
}
