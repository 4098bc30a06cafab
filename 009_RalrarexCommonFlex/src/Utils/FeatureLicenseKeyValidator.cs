using System.Globalization;

namespace Ralrarex.Common.Flex.Utils;

/// <summary>
///     Validates feature license keys.
/// </summary>
public static class FeatureLicenseKeyValidator
{
    /// <summary>
    ///     Generates a license key for the specified serial number and feature ID.
    ///     Format: [FF][CCCC][DDDD] (1 feature + 4 CRC16 + 4 CRC16)
    /// </summary>
    /// <param name="serialNumber">32-bit serial number.</param>
    /// <param name="feature">8-bit feature ID.</param>
    /// <returns>Uppercase hex string of license key.</returns>
    public static string Generate(uint serialNumber, byte feature)
    {
        // The serial number is split big-endian; for example, 0x12345678 gives the bytes 12 34 56
        // 78.
        var serialBytes = new[] {
            (byte)(serialNumber >> 24),
            (byte)(serialNumber >> 16),
            (byte)(serialNumber >> 8),
            (byte)(serialNumber)
        };

        // The first CRC binds the key to the serial number.
        ushort crc1 = ModbusCrc16(serialBytes);

        // The second CRC covers the feature and the first CRC, so changing any part of the key
        // invalidates it.
        var featureBytes = new[]
        {
            (byte)(feature),
            (byte)(crc1 >> 8),
            (byte)(crc1 & 0xFF),
        };

        ushort crc2 = ModbusCrc16(featureBytes);

        // Compose: [FF][CCCC][DDDD]
        return $"{feature:X2}{crc1:X4}{crc2:X4}";
    }

    /// <summary>
    ///     Validates a license key for the given serial number.
    /// </summary>
    /// <param name="serialNumber">32-bit serial number.</param>
    /// <param name="key">License key to validate (hex string).</param>
    /// <returns>True if valid, false otherwise.</returns>
    public static bool Validate(uint serialNumber, string key)
    {
        if (string.IsNullOrWhiteSpace(key)) {
            return false;
        }

        // Surrounding whitespace and lowercase are accepted, but whitespace inside the key makes
        // it fail the check below.
        key = key.Trim().ToUpperInvariant();

        // Validate key format: only 2 (uc), 4 (crc), 4 (crc)
        if (key.Length != 10 || !key.All(Uri.IsHexDigit))
        {
            return false;
        }

        // The feature comes from the key itself. After the hex check, two digits always parse into
        // a byte.
        string feature = key[0..2];

        // validate our CRC
        string generatedKey = Generate(serialNumber, byte.Parse(feature, NumberStyles.HexNumber));
        // The whole key is rebuilt from the serial number and compared, so both CRCs have to
        // match.
        return generatedKey.Equals(key, StringComparison.OrdinalIgnoreCase);
    }

    private static ushort ModbusCrc16(byte[] data)
    {
        // This is standard CRC-16/MODBUS: start value 0xFFFF, processed LSB-first with the
        // reflected polynomial 0xA001.
        ushort crc = 0xFFFF;
        foreach (var b in data)
        {
            crc ^= b;
            for (var i = 0; i < 8; i++)
            {
                bool lsb = (crc & 0x0001) != 0;
                crc >>= 1;
                if (lsb)
                {
                    crc ^= 0xA001;
                }
            }
        }
        return crc;
    }
}
