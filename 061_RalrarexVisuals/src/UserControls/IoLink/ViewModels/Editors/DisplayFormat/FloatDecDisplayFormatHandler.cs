/*
 * Formats a nullable float as decimal text and parses it back, optionally passing the value
 * through a ScalingHandler in both directions. With a handler, the value is scaled before
 * ToNumberString. Typed text is then read as a double, scaled back by ScaleFromDisplay and
 * returned as the float that method writes out. Without a handler, text parses straight to float,
 * and text that does not parse gives null.
 */
using Ralrarex.Common.Utils;

namespace Ralrarex.Visuals.UserControls.IoLink.ViewModels.Editors.DisplayFormat
{
    public class FloatDecDisplayFormatHandler : IFloatDisplayFormatHandler
    {
        /// <summary>
        /// Passed unchanged to ToNumberString; both constructors default it to null.
        /// </summary>
        private readonly int? _decimals;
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

        public string FormatForDisplay(float? value)
        {
            if (value == null)
            {
                return string.Empty;
            }

            if (_scalingHandler == null)
            {
                return value.ToNumberString(_decimals);
            }

            return _scalingHandler.ScaleForDisplay(value.Value).ToNumberString(_decimals);
        }

        public float? ParseFromDisplay(string value)
        {
            if (_scalingHandler == null)
            {
                if (value.TryParseNumber<float>(out var tempFloat))
                {
                    return tempFloat;
                }
            }
            else
            {
                if (value.TryParseNumber<double>(out var tempDouble))
                {
                    _scalingHandler.ScaleFromDisplay(tempDouble, out float f);

                    return f;
                }
            }

            return null;
        }
    }
}
