using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.ValueHandler;
using Caliburn.Micro;
using System;
using System.Windows.Media;

namespace Ralrarex.Visuals.SensorPlugin.UserControls
{
    /// <summary>
    /// Plain gauge without thresholds. It maps a value in the min to max range onto the slider's
    /// left offset on the canvas.
    /// </summary>
    public class LinearGaugeViewModel : PropertyChangedBase, IDisposable
    {
        #region Fields

        private readonly double _maxRange;
        private readonly double _minRange;
        private readonly IValueHandler<double> _valueHandler;
        private double _gaugeWidth;
        private double _sliderWidth;
        private double _value;
        #endregion

        #region Ctor + Dtor
       
        public LinearGaugeViewModel(double minRange, double maxRange, IValueHandler<double> valueHandler)
        {
            _minRange = minRange;
            _maxRange = maxRange;
            _valueHandler = valueHandler;

            // Reads first and subscribes afterwards, so a change made in between is missed until
            // the next event.
            SetValueOnGauge(_valueHandler.GetValue());
            _valueHandler.ValueChanged += ValueHandler_ValueChanged;
        }
        #endregion

        #region Properties

        public Color BackColor => SignalColors.InActiveColor;

        public double SliderLeftMarginValue => CalculateSliderLeftMarginValue();

        // Maximum left Margin is always that position in which the slider is on the upper right corner of the gauge
        private double MaxLeftMargin => _gaugeWidth - _sliderWidth;

        // Minimum left Margin is always that position in which the slider is on the upper left corner of the gauge
        private double MinLeftMargin => 0;

        // The scale factor maps the displayed value range onto the marker position movement. 
        // It’s calculated by dividing the maximum left Margin by the value range to display.
        private double LeftMarginScaleFactor => MaxLeftMargin / (_maxRange - _minRange);
        #endregion

        #region Methods
       
        public void Dispose()
        {
            if (_valueHandler != null)
            {
                _valueHandler.ValueChanged -= ValueHandler_ValueChanged;
            }
        }

        public void SetGaugeWidth(double newWidth)
        {
            _gaugeWidth = newWidth;
            NotifyOfPropertyChange(nameof(SliderLeftMarginValue));
        }

        public void SetSliderWidth(double newSliderWidth)
        {
            _sliderWidth = newSliderWidth;
            NotifyOfPropertyChange(nameof(SliderLeftMarginValue));
        }

        /// <summary>
        /// The value is shifted by min range and scaled so that max range lands exactly at the
        /// right edge. For example, with a range of 0 to 100, a gauge of 206 and a slider of 6, a
        /// value of 50 gives 100. Values outside the range are clamped to the edges.
        /// </summary>
        private double CalculateSliderLeftMarginValue()
        {
            double newLeftMargin = (_value - _minRange) * LeftMarginScaleFactor;
            if (newLeftMargin < MinLeftMargin)
            {
                newLeftMargin = MinLeftMargin;
            }
            else if (newLeftMargin > MaxLeftMargin)
            {
                newLeftMargin = MaxLeftMargin;
            }
            return newLeftMargin;
        }

        private void SetValueOnGauge(double value)
        {
            // The field starts at 0, so an initial value within 0.0001 of 0 raises no
            // notification. That does no harm, because the computed position is the same.
            if (Math.Abs(_value - value) < 0.0001)
            {
                return;
            }
            _value = value;
            NotifyOfPropertyChange(nameof(SliderLeftMarginValue));
        }
        #endregion

        #region EventHandlers

        private void ValueHandler_ValueChanged(object sender, ValueChangedEventArgs<double> e)
        {
            SetValueOnGauge(e.Value);
        }
        #endregion
    }
}
