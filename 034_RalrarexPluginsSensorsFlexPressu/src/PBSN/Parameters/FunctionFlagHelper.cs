/*
 * Sets, clears and tests one bit of a byte, where bitIndex 0 is the least significant bit.
 */
namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PBSN.Parameters;

public class FunctionFlagHelper
{
    public static byte SetFlag(byte value, bool enabled, int bitIndex)
    {
        var mask = (byte) (1 << bitIndex);

        if (enabled)
        {
            value |= (byte) (1 << bitIndex);
        }
        else
        {
            // Clearing example: value 0b0110 with bitIndex 1 gives mask 0b0010 and result 0b0100.
            value &= (byte) ~mask;
        }

        return value;
    }

    public static bool HasFlag(byte value, int bitIndex)
    {
        return (value & (1 << bitIndex)) != 0;
    }
}
