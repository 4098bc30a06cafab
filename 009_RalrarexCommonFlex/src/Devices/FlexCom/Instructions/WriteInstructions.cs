/*
 * Lists FlexCom write instruction choices, including ReadOnly, with Unspecified as zero.
 */
namespace Ralrarex.Common.Flex.Devices.FlexCom.Instructions
{
    public enum WriteInstructions
    {
        Unspecified = 0,
        A1 = 1,
        A7 = 2,
        ReadOnly = 3,
    }
}
