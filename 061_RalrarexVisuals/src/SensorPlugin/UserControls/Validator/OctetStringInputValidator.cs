using System;
using System.Linq;
using System.Text.RegularExpressions;
using Ralrarex.Visuals.Utils;

namespace Ralrarex.Visuals.SensorPlugin.UserControls.Validator;

/// <summary>
/// Validator for a list of bytes (in hex format) separated by comma or space
/// For example "1A FF 09" the octets are separated by spaces, "1A, FF, 09" separated by commas
/// both is supported by the validator and have to be supported by the input string -method
/// </summary>
public class OctetStringInputValidator : IInputValidator
{
    private readonly int _numberOfBytes;
    /// <summary>
    /// Accepts pairs of hex digits, each optionally prefixed 0x, separated by a comma or a space
    /// followed by any whitespace. Example: "0x1A, FF 09" gives three octets.
    /// </summary>
    private readonly Regex _hexPattern = new(@"\A\s*(?:0x)?([0-9A-Fa-f]{2})(?:[, ]\s*(?:0x)?([0-9A-Fa-f]{2}))*\s*\z");
        
    public OctetStringInputValidator(int bitLength = 0)
    {
        // Bits are rounded down to whole bytes, so 12 bits expects 1 octet. With the default of 0,
        // every input fails, because the pattern needs at least one octet.
        _numberOfBytes = bitLength / 8;
    }

    public string ValidateInput(string input)
    {
        var match = _hexPattern.Match(input);
        if (!match.Success)
            return "Invalid number format";

        // Get the captured groups
        var numbersCaptured = match.Groups
            .OfType<Group>() // Skip the first group, which matches the entire string
            .Skip(1)
            .SelectMany(x => x.Captures.OfType<Capture>()).Select(x => x.Value)
            .ToArray();

        if (numbersCaptured.Length != _numberOfBytes)
        {
            return $"Wrong number of octets. The input has to contain exactly {_numberOfBytes} octets, {numbersCaptured.Length} found.";
        }

        return string.Empty;
    }

    /// <summary>
    /// Expects input that already passed ValidateInput. On a failed match no groups capture and an
    /// empty array is returned.
    /// </summary>
    public byte[] ToBytes(string input)
    {
        var match = _hexPattern.Match(input);
        var numbersCaptured = match.Groups
            .OfType<Group>() // Skip the first group, which matches the entire string
            .Skip(1)
            .SelectMany(x => x.Captures.OfType<Capture>()).Select(x => x.Value)
            .ToArray();

        // The first group holds the first octet and the second group holds the rest, so flattening
        // keeps input order.
        return numbersCaptured.Select(item => Convert.ToByte(item, 16)).ToArray();
    }
}
