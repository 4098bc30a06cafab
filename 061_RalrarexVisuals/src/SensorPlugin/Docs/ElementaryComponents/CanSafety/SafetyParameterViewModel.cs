/*
 * Wraps one numeric device parameter for display in a safety parameter block. It picks a hex box
 * or a numeric box editor from the parameter's number format, keeps a combined title-and-value
 * text, and copies the value to the clipboard. Data flows in two steps: a parameter ValueChanged
 * refreshes the box, and any PropertyChanged from the box rebuilds HexValue and ValueWithTitle and
 * is passed on as NumericParameterChanged. Dispose removes both event subscriptions; until then,
 * the parameter's event keeps this view model reachable.
 */
using System;
using System.ComponentModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;
using Ralrarex.Common.Utils;
using Ralrarex.Visuals.SensorPlugin.UserControls;
using Caliburn.Micro;

namespace Ralrarex.Visuals.SensorPlugin.Docs.ElementaryComponents.CanSafety
{
    public class SafetyParameterViewModel : PropertyChangedBase, IDisposable
    {
        /// <summary>
        /// Appended after two line breaks at the end of ValueWithTitle.
        /// </summary>
        private const string ClickInfoText = "[Click on symbol to copy content]";
        private readonly IClipboard _clipboard;

        private string _hexValue;
        private string _titleColor = "Brush_Black";
        private string _valueWithTitle;

        /// <summary>
        /// The parameter must also implement IHaveTitle and IHaveNumberFormat, or the casts throw
        /// InvalidCastException. A null parameter throws ArgumentNullException before anything is
        /// subscribed.
        /// </summary>
        public SafetyParameterViewModel(INumericParameter parameter, bool isEnabled, IClipboard clipboard)
        {
            _clipboard = clipboard;
            Parameter = parameter ?? throw new ArgumentNullException(nameof(parameter));
            Parameter.ValueChanged += Parameter_OnValueChanged;
            Title = ((IHaveTitle)parameter).Title;

            if (((IHaveNumberFormat)parameter).NumberFormat == NumberFormat.HexaDecimal )
            {
                ParameterValueVm = new HexBoxViewModel(parameter);
            }
            else
            {
                ParameterValueVm = new NumericBoxViewModel(parameter);
            }

            // The text is built once before subscribing to the box, so ValueWithTitle and HexValue
            // are filled even if no change event ever arrives.
            UpdateParameterValueInfo();
            ParameterValueVm.PropertyChanged += NumericBoxVm_OnPropertyChanged;
            SetEnableState(isEnabled);
        }

        /// <summary>
        /// Raised with the value box as sender and the box's own event args, not with this view
        /// model.
        /// </summary>
        public event EventHandler<PropertyChangedEventArgs> NumericParameterChanged;

        public string Title { get; }

        public string TitleColor
        {
            get => _titleColor;
            set => Set(ref _titleColor, value);
        }

        public string HexValue
        {
            get => _hexValue;
            set => Set(ref _hexValue, value);
        }

        public string ValueWithTitle
        {
            get => _valueWithTitle;
            set => Set(ref _valueWithTitle, value);
        }

        public INumericParameter Parameter { get; }
        public ValueBoxViewModelBase<INumericParameter> ParameterValueVm { get; }


        public void Dispose()
        {
            if (ParameterValueVm != null)
            {
                ParameterValueVm.PropertyChanged -= NumericBoxVm_OnPropertyChanged;
                ParameterValueVm.Dispose();
            }

            Parameter.ValueChanged -= Parameter_OnValueChanged;
        }

        /// <summary>
        /// Hex parameters copy the cached HexValue, which is an empty string for negative values;
        /// all others copy the box's current text.
        /// </summary>
        public void CopyValueToClipboard()
        {
            if (((IHaveNumberFormat)Parameter).NumberFormat == NumberFormat.HexaDecimal)
            {
                _clipboard.SetText(HexValue);
                return;
            }
            _clipboard.SetText(ParameterValueVm.GetText());
        }

        /// <summary>
        /// Example: a hex parameter with title T and scaled value 255 sets HexValue to "0xFF" and
        /// ValueWithTitle to "T: 0xFF", two newlines, then the click hint. Non-hex parameters leave
        /// HexValue unchanged.
        /// </summary>
        public void UpdateParameterValueInfo()
        {
            string output;

            // Output HEX value for Hex parameters
            if (((IHaveNumberFormat) Parameter).NumberFormat == NumberFormat.HexaDecimal)
            {
                output = HexValue = GetHexValue((long)Parameter.ScaledValue);
            }
            else
            {
                output = ParameterValueVm.GetText();
            }

            ValueWithTitle = $"{((IHaveTitle)Parameter).Title}: {output}\n\n{ClickInfoText}";
        }

        /// <summary>
        /// IsEnabled is written only when it changes, but TitleColor is always recomputed from the
        /// box's actual state: black when enabled, gray when disabled.
        /// </summary>
        public void SetEnableState(bool enable)
        {
            if (ParameterValueVm.IsEnabled != enable)
            {
                ParameterValueVm.IsEnabled = enable;
            }

            TitleColor = ParameterValueVm.IsEnabled ? "Brush_Black" : "Brush_LorsavoMidGray" ;
        }

        private void Parameter_OnValueChanged(object sender, ValueChangedEventArgs<object> e)
        {
            ParameterValueVm.UpdateDisplayedValue();
            // Note: Value Info update has to be done in Value changed event handler of ParameterValueVm for the selected items string to be updated correct!
        }

        /// <summary>
        /// X2 pads to at least two hex digits, so 5 gives "0x05" and 4096 gives "0x1000"; any
        /// negative value gives an empty string.
        /// </summary>
        private string GetHexValue(long value)
        {
            string output = string.Empty;
            if (value >= 0)
            {
                output = "0x" + value.ToString("X2");
            }
            return output;
        }

        /// <summary>
        /// Every property change of the box, whatever its name, rebuilds the text before the event
        /// is forwarded, so listeners see updated HexValue and ValueWithTitle.
        /// </summary>
        private void NumericBoxVm_OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            UpdateParameterValueInfo();
            NumericParameterChanged?.Invoke(sender, e);
        }
    }
}
