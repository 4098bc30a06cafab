/*
 * Lists register width choices, 8 or 16 bits, stored as 0 and 1.
 */
namespace Ralrarex.Common.Flex.Devices.FlexCom.Instructions
{
    public enum RegisterSize
    {
        Size8Bit = 0,
        Size16Bit = 1
    }
}
