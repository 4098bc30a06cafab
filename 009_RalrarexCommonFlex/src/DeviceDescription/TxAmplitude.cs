/*
 * Lists transmit amplitude choices, stored as 0 and 1, not as volts.
 */
namespace Ralrarex.Common.Flex.DeviceDescription
{
    public enum TxAmplitude
    {
        Amplitude5V = 0,
        Amplitude2_5V = 1
    }
}
