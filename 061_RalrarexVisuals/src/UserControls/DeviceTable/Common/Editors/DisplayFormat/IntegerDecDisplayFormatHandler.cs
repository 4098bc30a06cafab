/*
 * Converts signed integers to and from decimal text, optionally through a ScalingHandler. Without
 * a scaler the raw long is formatted and parsed as it is. With a scaler, formatting shows the
 * scaled value, and parsing reads a double that the scaler maps back to a raw long. Decimals and
 * maxLength are passed to ToNumberString, and a missing maxLength becomes int.MaxValue.
 */
using Ralrarex.Common.MetaData;
using Ralrarex.Common.Utils;

#nullable enable

namespace Ralrarex.Visuals.UserControls.DeviceTable.Common.Editors.DisplayFormat;

public class IntegerDecDisplayFormatHandler : IDisplayFormatHandler<long?>
{
    private readonly int? _decimals;
    private readonly ScalingHandler? _scalingHandler;

    public IntegerDecDisplayFormatHandler(int decimals = 0)
    {
        // This constructor always sets a decimal count (default 0), while the scaling constructor
        // may leave it null.
        _decimals = decimals;
    }

    public IntegerDecDisplayFormatHandler(ScalingHandler scalingHandler, int? decimals = null)
    {
        _scalingHandler = scalingHandler;
        _decimals = decimals;
    }

    public DisplayFormatType DisplayFormatType => DisplayFormatType.Number;

    public string? FormatForDisplay(long? value, int? maxLength = null)
    {
        if (value == null)
        {
            // A null value is shown as empty text.
            return string.Empty;
        }

        return _scalingHandler == null
                   ? value.ToNumberString(_decimals, maxLength ?? int.MaxValue)
                   : _scalingHandler.ScaleForDisplay(value.Value).ToNumberString(_decimals, maxLength ?? int.MaxValue);
    }

    public long? ParseFromDisplay(string? value)
    {
        if (_scalingHandler == null)
        {
            // Without scaling, text must parse directly as a long.
            if (value.TryParseNumber<long>(out var intValue))
            {
                return intValue;
            }
        }
        else
        {
            if (value.TryParseNumber<double>(out var doubleValue))
            {
                _scalingHandler.ScaleFromDisplay(doubleValue, out long value2);
                return value2;
            }
        }

        // Text that fails to parse in either mode gives null.
        return null;
    }
}
