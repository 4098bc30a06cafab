/*
 * Holds the address, address space and byte size used to reach one variable.
 */
namespace Ralrarex.Common.Flex.Devices.FlexCom
{
    public class VariableAccessParameters
    {
        public ushort Address { get; set; }

        public byte AddressSpace { get; set; }

        public byte ByteSize { get; set; }
    }
}
