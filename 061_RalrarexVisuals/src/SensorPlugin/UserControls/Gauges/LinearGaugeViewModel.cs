/*
 * Places a slider along a gauge by turning a double from a value handler into a left margin in
 * pixels. The handler's change events and the width setters each raise SliderLeftMarginValue, so
 * the view rereads the margin. The value range is fixed at construction.
 */
using System;

using System.Windows.Media;

using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.ValueHandler;

using Caliburn.Micro;

namespace Ralrarex.Visuals.SensorPlugin.UserControls.Gauges;

public class LinearGaugeViewModel : PropertyChangedBase, IDisposable
{

  private readonly double _maxRange;

  private readonly double _minRange;

  private readonly IValueHandler<double> _valueHandler;


  private double _gaugeWidth;

  private double _sliderWidth;

  private double _value;

  public LinearGaugeViewModel(double minRange, double maxRange,
    IValueHandler<double> valueHandler) {
    _minRange = minRange;
    _maxRange = maxRange;

    _valueHandler = valueHandler;

    // Takes the current value first; because _value starts at 0, a value of 0 raises no
    // notification.
    SetValueOnGauge(_valueHandler.GetValue());
    _valueHandler.ValueChanged += ValueHandler_ValueChanged;
  }

  // ReSharper disable once UnusedMember.Global
  public Color BackColor => SignalColors.InActiveColor;

  public double SliderLeftMarginValue => CalculateSliderLeftMarginValue();

  private double MaxLeftMargin => _gaugeWidth - _sliderWidth;

  private double MinLeftMargin => 0;

  /// <summary>
  /// Pixels per value unit, spreading the range over the track the slider can travel, which is the
  /// gauge width less the slider width.
  /// </summary>
  private double LeftMarginScaleFactor => MaxLeftMargin / (_maxRange - _minRange);

  public void Dispose() {
    if (_valueHandler != null)
      _valueHandler.ValueChanged -= ValueHandler_ValueChanged;
  }

  public void SetGaugeWidth(double newWidth) {
    _gaugeWidth = newWidth;

    NotifyOfPropertyChange(nameof(SliderLeftMarginValue));
  }

  public void SetSliderWidth(double newSliderWidth) {
    _sliderWidth = newSliderWidth;

    NotifyOfPropertyChange(nameof(SliderLeftMarginValue));
  }

  private double CalculateSliderLeftMarginValue() {
    // Example: a range of 0 to 100 with gauge 210 and slider 10 gives a factor of 2, so value 50
    // yields 100, while 150 clamps to 200 and -10 clamps to 0.
    var offsetValue = (_value - _minRange) * LeftMarginScaleFactor;

    if (offsetValue < MinLeftMargin)
      offsetValue = MinLeftMargin;
    else if (offsetValue > MaxLeftMargin)
      offsetValue = MaxLeftMargin;

    return offsetValue;
  }

  private void SetValueOnGauge(double value) {
    if (Math.Abs(_value - value) < 0.0001)
      return;

    _value = value;
    NotifyOfPropertyChange(nameof(SliderLeftMarginValue));
  }

  private void ValueHandler_ValueChanged(object sender, ValueChangedEventArgs<double> e) {
    SetValueOnGauge(e.Value);
  }
}
