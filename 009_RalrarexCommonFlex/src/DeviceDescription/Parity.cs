/*
 * Lists serial parity choices: none, odd or even, stored 0 to 2.
 */
namespace Ralrarex.Common.Flex.DeviceDescription
{
    public enum Parity
    {
        None = 0,
        Odd = 1,
        Even = 2
    }
}
