/*
 * Lists stop bit choices; note that One is stored as 0 and Two as 1.
 */
namespace Ralrarex.Common.Flex.DeviceDescription
{
    public enum StopBits
    {
        One = 0,
        Two = 1
    }
}
