/*
 * Turns a sensor reading into the left position of a slider on a gauge, plus the offsets of a
 * colour gradient marking two thresholds. The value comes from one of two sources: an
 * ILongParameter read on each change, or a float value handler whose events carry the new value.
 * The view must supply the gauge and slider widths through SetGaugeWidth and SetSliderWidth before
 * ConvertedValue gives a usable pixel position. Dispose detaches from whichever source was
 * subscribed.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.ValueHandler;
using Caliburn.Micro;
using System;
using System.Windows.Media;

namespace Ralrarex.Visuals.SensorPlugin.UserControls
{
    public class LinearGaugeStateIndicatorViewModel : PropertyChangedBase, IDisposable
    {
        #region Fields

        /// <summary>
        /// Half of this width is placed on each side of a threshold, so each colour change blends
        /// over 4 % of the gradient.
        /// </summary>
        private const double NormalizedInterpolationSize = 0.04;         //this value is used to increase readability only!!!

        private readonly ILongParameter? _assignedParameter;
        private readonly double _lowerThreshold;
        private readonly double _maxRange;
        private readonly double _minRange;
        private readonly double _upperThreshold;
        private readonly IValueHandler<float>? _valueHandler;
        /// <summary>
        /// Pixels per value unit; it stays 0 until SetGaugeWidth runs.
        /// </summary>
        private double _controlSizeMultiplier;
        private double _gaugeWidth;
        private double _maxRangeControlSize;       
        private double _minRangeControlSize;       
        private double _sliderWidth;
      
        /// <summary>
        /// Starts at 0, so an initial reading of 0 raises no change notification.
        /// </summary>
        private double _value;                                         
        #endregion

        #region Ctor + Dtor

        /// <summary>
        /// With a null parameter the value stays 0 and no event is subscribed.
        /// </summary>
        public LinearGaugeStateIndicatorViewModel(double minRange, double maxRange, double lowerThreshold, double upperThreshold, ILongParameter assignedParameter)
        {
            _minRange = minRange;
            _assignedParameter = assignedParameter;
            _maxRange = maxRange;
            _upperThreshold = upperThreshold;
            _lowerThreshold = lowerThreshold;

            UpdateValueOnGauge();
            if(_assignedParameter != null)
            {
                _assignedParameter.ValueChanged += AssignedParameter_ValueChanged;
            }
        }

        public LinearGaugeStateIndicatorViewModel(double minRange, double maxRange, double lowerThreshold, double upperThreshold, IValueHandler<float> valueHandler)
        {
            _minRange = minRange;                                    
            _maxRange = maxRange;                                      
            _upperThreshold = upperThreshold;
            _valueHandler = valueHandler;
            _lowerThreshold = lowerThreshold;
            
            // Subscribes before reading the initial value; this constructor has no null check on
            // the handler.
            _valueHandler.ValueChanged += ValueHandler_ValueChanged;
            SetValueOnGauge(_valueHandler.GetValue());
        }
       
        #endregion

        #region Properties

        /// <summary>
        /// Thresholds are divided by _maxRange alone, not by the span from _minRange; with
        /// lowerThreshold 30 and maxRange 100 the offsets are 0.28 and 0.32.
        /// </summary>
        public double LowerGradientBrushOffset => _lowerThreshold / _maxRange - NormalizedInterpolationSize / 2.0;

        public double MiddleLowerGradientBrushOffset => _lowerThreshold / _maxRange + NormalizedInterpolationSize / 2.0;

        public double MiddleUpperGradientBrushOffset => _upperThreshold / _maxRange - NormalizedInterpolationSize / 2;

        public double UpperGradientBrushOffset => _upperThreshold / _maxRange + NormalizedInterpolationSize / 2;

        public Color OkColor => SignalColors.OkColor;

        public Color WarningColor => SignalColors.WarningColor;

        public Color AlertColor => SignalColors.AlertColor;

        public double ConvertedValue => CalculateConvertedValue();

        #endregion

        #region Methods
        
        public void Dispose()
        {
            if (_assignedParameter != null)
            {
                _assignedParameter.ValueChanged -= AssignedParameter_ValueChanged;
            }

            if (_valueHandler != null)
            {
                _valueHandler.ValueChanged -= ValueHandler_ValueChanged;
            }
        }

        public void SetGaugeWidth(double newWidth)
        {
            _gaugeWidth = newWidth;
            // For minRange 0, maxRange 100 and width 200 this gives 2 pixels per unit and
            // _maxRangeControlSize 200; equal range bounds divide by zero.
            _controlSizeMultiplier = _gaugeWidth / (_maxRange - _minRange);
            _minRangeControlSize = 0;
            _maxRangeControlSize = (_maxRange - _minRange) * _controlSizeMultiplier;
            NotifyOfPropertyChange(nameof(ConvertedValue));
        }

        public void SetSliderWidth(double newSliderWidth)
        {
            _sliderWidth = newSliderWidth;
            NotifyOfPropertyChange(nameof(ConvertedValue));
        }

        private void UpdateValueOnGauge()
        {
            if (_assignedParameter != null)
            {
                SetValueOnGauge(_assignedParameter.Value);
            }
        }

        private double CalculateConvertedValue()
        {
            // Centres the slider on the value, then clamps it inside the gauge: slider width 10
            // and value 50 give 95, while value 100 gives 195, which is cut back to 190.
            double newSliderStartPosition = ((_value - _minRange) * _controlSizeMultiplier) - _sliderWidth / 2;
            if (newSliderStartPosition < _minRangeControlSize)
            {
                newSliderStartPosition = _minRangeControlSize;
            }
            else if (newSliderStartPosition > _maxRangeControlSize - _sliderWidth)
            {
                newSliderStartPosition = _maxRangeControlSize - _sliderWidth;
            }
            return newSliderStartPosition;
        }

        private void SetValueOnGauge(double value)
        {
            // Changes below 0.0001 are dropped without notifying the view.
            if (Math.Abs(_value - value) < 0.0001)
            {
                return;
            }
            _value = value;
            NotifyOfPropertyChange(nameof(ConvertedValue));
        }

        #endregion

        #region EventHandlers

        /// <summary>
        /// Ignores the event arguments and re-reads the parameter's current Value.
        /// </summary>
        private void AssignedParameter_ValueChanged(object? sender, ValueChangedEventArgs<object> e)
        {
            UpdateValueOnGauge();
        }

        private void ValueHandler_ValueChanged(object? sender, ValueChangedEventArgs<float> e)
        {
            SetValueOnGauge(e.Value);
        }
        #endregion
    }
}
