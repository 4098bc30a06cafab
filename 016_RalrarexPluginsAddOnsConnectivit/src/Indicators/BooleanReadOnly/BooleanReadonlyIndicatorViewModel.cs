/*
 * Indicator view model for boolean values and read-only boolean parameters; it shows a flag and a
 * display string. The initial Value is converted from Content at construction. Each later source
 * update passes Content to ValueHandler, which sets Value through the callback and returns the
 * text for DisplayValue.
 */
using System;
using System.ComponentModel;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.DataSources;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicator;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.BooleanReadOnly
{
    [Indicator(typeof(bool), false)]
    [Indicator(typeof(IBooleanReadOnlyIoddParameter), false)]
    [DisplayName("Boolean read only indicator")]
    public class BooleanReadonlyIndicatorViewModel : IndicatorViewModel<bool>
    {
        string _displayValue;
        /// <summary>
        /// Starts true, but the constructor overwrites it.
        /// </summary>
        bool _value = true;

        public BooleanReadonlyIndicatorViewModel(IndicatorConstructionParameters parameters) : base(parameters)
        {
            // Convert.ToBoolean returns false for null Content and throws for a string other than
            // true or false.
            Value = Convert.ToBoolean(Content);
        }

        public string DisplayValue
        {
            get => _displayValue;
            set => Set(ref _displayValue, value);
        }

        public bool Value
        {
            get => _value;
            set => Set(ref _value, value);
        }

        protected override void OnSourceValueChanged(bool valueChanged)
        {
            DisplayValue = ValueHandler.HandleBoolValueAndGetDisplayString(Content, v => Value = v);
        }
    }
}
