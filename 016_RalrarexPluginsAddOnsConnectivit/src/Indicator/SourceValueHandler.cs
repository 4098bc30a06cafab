/*
 * Turns raw signal content into display text, using a value-to-name map taken from the source's
 * SingleValuesMetaData when the source is observable. The map is built once in the constructor.
 * Numeric content is converted to double, scaled, offset, formatted, and given a unit; boolean
 * content is converted and looked up in the map. Optional callbacks hand the caller the converted
 * value or the text that was picked.
 */
using System.Collections.Generic;
using System.Globalization;
using Ralrarex.Common.Import.DataItem;
using Ralrarex.Common.Import.IoLink.DataItem;
using Ralrarex.Common.Persistance;
using Ralrarex.Common.Signals;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.DataSources;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.Shared.SignalMetaData;
using Caliburn.Micro;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicator
{
    public class SourceValueHandler
    {
        private readonly Ralrarex.Plugins.AddOns.Connectivity.Dashboard.DataSources.ITileContentSource _tileContentSource;
        /// <summary>
        /// Keys are the ToString form of each metadata value, so every lookup also uses ToString on
        /// the content; for example, value 1 is stored under "1".
        /// </summary>
        private readonly System.Collections.Generic.Dictionary<string, string> _valueMap = new System.Collections.Generic.Dictionary<string, string>();

        public SourceValueHandler(Ralrarex.Plugins.AddOns.Connectivity.Dashboard.DataSources.ITileContentSource tileContentSource)
        {
            _tileContentSource = tileContentSource;
            InitializeValues();
        }

        public string HandleDoubleValueAndGetDisplayString(
            object content,
            double? scaleFactor,
            double? offset,
            string formatString = null,
            string unitText = null, System.Action<double> handleValue = null,
            System.Action<string> handleStringValue = null)
        {
            double cltValue;

            // Strings pass through unchanged, and other content that has a map name skips numeric
            // handling. For example, content 3 with "3" mapped to "Running" returns "Running";
            // only handleStringValue runs, and handleValue never sees 3.
            string displayText = content switch
            {
                null => string.Empty,
                System.String str => str,
                _ => _valueMap.TryGetValue(content.ToString(), out string mapped) ? mapped : null
            };

            if (displayText != null)
            {
                handleStringValue?.Invoke(displayText);
                return displayText;
            }

            try
            {
                cltValue = System.Convert.ToDouble(content);
            }
            catch
            {
                // Content that cannot be converted counts as 0, so it shows as "0" plus any unit.
                cltValue = 0.0;
            }

            // Booleans convert to 1 or 0 and are shown without scale or offset. Other values are
            // scaled first and then offset: 10 with scale 0.5 and offset 2 gives 7.
            if (scaleFactor.HasValue && !(content is bool))
            {
                cltValue *= scaleFactor.Value;
            }

            if (offset.HasValue && !(content is bool))
            {
                cltValue += offset.Value;
            }

            handleValue?.Invoke(cltValue);

            displayText = formatString != null
                      ? Ralrarex.Common.Utils.CultureUtils.ToNumberString(cltValue, formatString)
                      : cltValue.ToString(CultureInfo.InvariantCulture);

            if (!string.IsNullOrEmpty(unitText))
            {
                displayText += $" {unitText}";
            }

            return displayText;
        }

        /// <summary>
        /// Null gives an empty string, and a string is returned without calling handleValue.
        /// Content that cannot be converted counts as false, and the map is checked by
        /// content.ToString(), so a bool is looked up as "True" or "False".
        /// </summary>
        public string HandleBoolValueAndGetDisplayString(object content, System.Action<bool> handleValue = null)
        {
            if (content == null)
            {
                return string.Empty;
            }

            bool boolValue;
            if (content is string str)
            {
                return str;
            }
            try
            {
                boolValue = System.Convert.ToBoolean(content);
            }
            catch
            {
                boolValue = false;
            }

            // Unlike the numeric path, the callback runs before the map lookup, so it is invoked
            // even when a mapped name is displayed.
            handleValue?.Invoke(boolValue);

            return _valueMap.TryGetValue(content.ToString(), out string result)
                       ? result
                       : boolValue.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Returns null when the metadata names no value whose text is "True" or "False"; the
        /// toggle switch relies on that to keep its default labels.
        /// </summary>
        public string GetDisplayString(bool content)
        {
            return _valueMap.TryGetValue(content.ToString(), out string result)
                       ? result
                       : null;
        }

        private void InitializeValues()
        {
            if (_tileContentSource is not IObservableContentSource observableContentSource)
            {
                return;
            }
            if (observableContentSource.MetaData.FirstOfType<SingleValuesMetaData>() is not SingleValuesMetaData singleValuesMetaData)
            {
                return;
            }

            // TryAdd keeps the first name when two metadata entries share a value text.
            singleValuesMetaData.Values.Apply(i => _valueMap.TryAdd(i.Value.ToString(), i.Name));
        }
    }
}
