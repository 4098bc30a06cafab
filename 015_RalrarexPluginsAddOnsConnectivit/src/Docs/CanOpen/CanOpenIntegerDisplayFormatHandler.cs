/*
 * Formats signed CAN values for display as the decimal number, optionally followed by a hex form
 * in brackets.
 */
using Ralrarex.Common.Utils;
using Ralrarex.Visuals.UserControls.IoLink.ViewModels.Editors.DisplayFormat;

namespace Ralrarex.Plugins.AddOns.Connectivity.Docs.CanOpen;

public class CanOpenIntegerDisplayFormatHandler : IIntegerDisplayFormatHandler
{
    private readonly int _bitLength;
    private readonly bool _hexValueInBrackets;
    
    public CanOpenIntegerDisplayFormatHandler(bool hexValueInBrackets, int bitLength)
    {
        this._hexValueInBrackets = hexValueInBrackets;
        this._bitLength = bitLength;
    }

    public string? FormatForDisplay(long? value)
    {
        // A null value shows as an empty string, not as zero.
        if (!value.HasValue)
        {
            return string.Empty;
        }

        var formattedValue = value.Value.ToNumberString();
        if (_hexValueInBrackets)
        {
            // The data item's bit length goes to ToHexString together with the value.
            formattedValue += " (0x" + DisplayFormatHelpers.ToHexString(value, _bitLength) + ")";
        }

        return formattedValue;
    }

    /// <summary>
    /// Parsing is not supported, so this handler only fits read-only views.
    /// </summary>
    public long? ParseFromDisplay(string value)
    {
        throw new NotSupportedException();
    }
}
