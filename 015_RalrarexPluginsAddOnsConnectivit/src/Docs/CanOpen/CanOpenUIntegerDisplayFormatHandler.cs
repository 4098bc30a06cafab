/*
 * Formats unsigned CAN values for display as the decimal number, optionally followed by a hex form
 * in brackets.
 */
using Ralrarex.Common.Utils;
using Ralrarex.Visuals.UserControls.IoLink.ViewModels.Editors.DisplayFormat;

namespace Ralrarex.Plugins.AddOns.Connectivity.Docs.CanOpen;

public class CanOpenUIntegerDisplayFormatHandler : IUIntegerDisplayFormatHandler
{
    private readonly int _bitLength;
    private readonly bool _hexValueInBrackets;
    
    public CanOpenUIntegerDisplayFormatHandler(bool hexValueInBrackets, int bitLength)
    {
        this._hexValueInBrackets = hexValueInBrackets;
        this._bitLength = bitLength;
    }

    public string? FormatForDisplay(ulong? value)
    {
        // A null value gives an empty string rather than zero.
        if (!value.HasValue)
        {
            return string.Empty;
        }

        var formattedValue = value.Value.ToNumberString();
        if (_hexValueInBrackets)
        {
            // The value and the data item's bit length are both handed to ToHexString.
            formattedValue += " (0x" + DisplayFormatHelpers.ToHexString(value, _bitLength) + ")";
        }

        return formattedValue;
    }

    /// <summary>
    /// Parsing throws NotSupportedException, so this handler fits read-only views only.
    /// </summary>
    public ulong? ParseFromDisplay(string value)
    {
        throw new NotSupportedException();
    }
}
