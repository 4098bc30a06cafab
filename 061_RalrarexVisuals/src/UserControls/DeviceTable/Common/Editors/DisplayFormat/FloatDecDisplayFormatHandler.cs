/*
 * Converts nullable floats to and from culture-formatted decimal text with optional fixed
 * decimals. When a ScalingHandler is given, values are scaled up for display and unscaled when
 * parsed back. Without one, the raw float is formatted and parsed directly.
 */
using Ralrarex.Common.MetaData;
using Ralrarex.Common.Utils;

namespace Ralrarex.Visuals.UserControls.DeviceTable.Common.Editors.DisplayFormat;

public class FloatDecDisplayFormatHandler : IDisplayFormatHandler<float?>
{
    private readonly int? _decimals;
    /// <summary>
    /// Stays null when the decimals-only constructor is used. That null is what selects the
    /// unscaled paths below.
    /// </summary>
    private readonly ScalingHandler _scalingHandler;

    public FloatDecDisplayFormatHandler(int? decimals = null)
    {
        _decimals = decimals;
    }

    public FloatDecDisplayFormatHandler(ScalingHandler scalingHandler, int? decimals = null)
    {
        _scalingHandler = scalingHandler;
        _decimals = decimals;
    }

    public DisplayFormatType DisplayFormatType => DisplayFormatType.Number;

    public string FormatForDisplay(float? value, int? maxLength = null)
    {
        if (!value.HasValue)
        {
            return string.Empty;
        }

        if (_scalingHandler is null)
        {
            return CultureUtils.ToNumberString(value, _decimals, maxLength ?? int.MaxValue);
        }

        // The scaled value is formatted instead of the raw one; the stored float itself is not
        // changed.
        return CultureUtils.ToNumberString(
            _scalingHandler.ScaleForDisplay((float)value),
            _decimals,
            maxLength ?? int.MaxValue
        );
    }

    public float? ParseFromDisplay(string value)
    {
        if (_scalingHandler is null)
        {
            if (CultureUtils.TryParseNumber<float>(value, out var result))
            {
                return result;
            }
        }
        else
        {
            // With scaling, the text is parsed as a double, and the unscaled float comes back
            // through the out parameter of ScaleFromDisplay.
            if (CultureUtils.TryParseNumber<double>(value, out var result))
            {
                _scalingHandler.ScaleFromDisplay(result, out float newValue);
                return newValue;
            }
        }

        return null;
    }
}
