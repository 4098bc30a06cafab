/*
 * Formats a nullable integer as decimal text and parses it back, optionally scaled through a
 * ScalingHandler. With a handler, the value is scaled before ToNumberString. Typed text is then
 * read as a double, scaled back by ScaleFromDisplay and returned as the long that method writes
 * out. Without a handler, text parses straight to long, and unparsable text gives null.
 */
using Ralrarex.Common.Utils;

namespace Ralrarex.Visuals.UserControls.IoLink.ViewModels.Editors.DisplayFormat
{
    public class IntegerDecDisplayFormatHandler : IIntegerDisplayFormatHandler
    {
        private readonly int? _decimals;
        private readonly ScalingHandler _scalingHandler;

        /// <summary>
        /// Defaults to zero decimals, whereas the scaling constructor defaults to null; both are
        /// passed unchanged to ToNumberString.
        /// </summary>
        public IntegerDecDisplayFormatHandler(int decimals = 0)
        {
            _decimals = decimals;
        }

        public IntegerDecDisplayFormatHandler(ScalingHandler scalingHandler, int? decimals = null)
        {
            _scalingHandler = scalingHandler;
            _decimals = decimals;
        }

        public string FormatForDisplay(long? value)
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

        public long? ParseFromDisplay(string value)
        {
            if (_scalingHandler == null)
            {
                if (value.TryParseNumber<long>(out var tempLong))
                {
                    return tempLong;
                }
            }
            else
            {
                if (value.TryParseNumber<double>(out var tempDouble))
                {
                    _scalingHandler.ScaleFromDisplay(tempDouble, out long l);

                    return l;
                }
            }

            return null;
        }
    }
}
