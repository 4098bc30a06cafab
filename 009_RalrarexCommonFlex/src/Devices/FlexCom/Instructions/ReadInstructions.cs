/*
 * Lists FlexCom read instruction choices, with Unspecified as the zero value.
 */
namespace Ralrarex.Common.Flex.Devices.FlexCom.Instructions
{
    public enum ReadInstructions
    {
        Unspecified = 0,
        DC = 1,
        A2 = 2,
        A8 = 3,
    }
}
