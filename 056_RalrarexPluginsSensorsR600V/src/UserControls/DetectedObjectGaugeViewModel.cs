/*
 * Backs a gauge that shows one detected object's distance, confidence and, when given, speed, fed
 * from numeric signal events. The constructor wires every event subscription through Initialize,
 * and Dispose removes the same set, so Dispose must be called to detach from the signals and
 * parameters. A missing or reset reading is kept as NaN and its text shows "---". The distance
 * scale comes from the min/max distance parameters or, without a max parameter, from an auto-range
 * calculator fed by each distance sample. A chart signal handler, once set, supplies the line
 * colour and keeps the visibility of the object's signals in sync.
 */
using System;
using System.ComponentModel;
using System.Windows.Media;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.Sensors.R600V.Parameters.Algo;
using Ralrarex.Plugins.Sensors.R600V.Signals;
using Caliburn.Micro;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric;
using Ralrarex.Plugins.Sensors.R600V.Groups.RightPane;
using Ralrarex.Visuals.LanneRens.ChartSignalHandler;

namespace Ralrarex.Plugins.Sensors.R600V.UserControls
{
    public class DetectedObjectGaugeViewModel : PropertyChangedBase, IDisposable, IDependOnChartSignals
    {
        private readonly MaxDistanceParameter _maxDistanceParameter;
        private readonly MinDistanceParameter _minDistanceParameter;
        private readonly INumericSignal _confidenceSignal;
        private readonly INumericSignal _distanceSignal;
        private readonly INumericSignal _speedSignal;
        private double _confidenceValue;
        /// <summary>
        /// Created in Initialize; it drives the distance scale only when no max distance parameter
        /// is given.
        /// </summary>
        private AutoRangeCalculator _distanceRangeCalc;
        private double _distanceValue;
        private double _maxConfidenceValue;
        private double _maxDistanceValue;
        private double _maxSpeedValue;
        private double _minConfidenceValue;
        private double _minDistanceValue;
        private double _minSpeedValue;
        private string _name;
        private bool _speedEnabled;
        private double _speedValue;
        /// <summary>
        /// Null until SetHandler; while null, changes to Visible stay local.
        /// </summary>
        private IChartSignalHandler _handler;
        private Brush _lineColor;
        private bool _visible;

        /// <summary>
        /// Speed and both distance parameters are optional; with a max distance parameter but no
        /// min one, the lower bound keeps its current value.
        /// </summary>
        public DetectedObjectGaugeViewModel(string name, IDistanceSignal distanceSignal, IConfidenceSignal confidenceSignal, ISpeedSignal speedSignal = null, MaxDistanceParameter maxDistanceParameter = null, MinDistanceParameter minDistanceParameter = null)
        {
            Name = name;
            _distanceSignal = distanceSignal;
            _confidenceSignal = confidenceSignal;
            _speedSignal = speedSignal;
            _maxDistanceParameter = maxDistanceParameter;
            _minDistanceParameter = minDistanceParameter;
            SpeedEnabled = _speedSignal != null;

            // Initialize subscribes to every signal and parameter event this instance uses;
            // Dispose undoes exactly those subscriptions.
            Initialize();
        }

        public bool SpeedEnabled
        {
            get => _speedEnabled;
            set => Set(ref _speedEnabled, value);
        }

        public string Name
        {
            get => _name;
            set => Set(ref _name, value);
        }

        /// <summary>
        /// Texts use fixed formats, general for distance and speed and integer for confidence; a
        /// NaN value shows "---", as before the first sample.
        /// </summary>
        public string DistanceValueText => GetValueAsString(DistanceValue, NumberFormat.General);
        public string ConfidenceValueText => GetValueAsString(ConfidenceValue, NumberFormat.Integer);
        public string SpeedValueText => GetValueAsString(SpeedValue, NumberFormat.General);

        public double DistanceValue
        {
            get => _distanceValue;
            set
            {
                // Caliburn's Set returns true only when the value actually changed, so the text
                // change is raised only then; NaN equals NaN under double.Equals, so writing NaN
                // over NaN raises nothing.
                if (Set(ref _distanceValue, value))
                    NotifyOfPropertyChange(nameof(DistanceValueText));
            }
        }

        public double ConfidenceValue
        {
            get => _confidenceValue;
            set
            {
                if (Set(ref _confidenceValue, value))
                    NotifyOfPropertyChange(nameof(ConfidenceValueText));
            }
        }

        public double SpeedValue
        {
            get => _speedValue;
            set
            {
                if (Set(ref _speedValue, value))
                    NotifyOfPropertyChange(nameof(SpeedValueText));
            }
        }

        /// <summary>
        /// Scale bounds of the distance gauge, written by the distance parameters, by each distance
        /// sample when a max parameter exists, or by the auto-range calculator.
        /// </summary>
        public double MinDistanceValue
        {
            get => _minDistanceValue;
            set => Set(ref _minDistanceValue, value);
        }

        public double MaxDistanceValue
        {
            get => _maxDistanceValue;
            set => Set(ref _maxDistanceValue, value);
        }

        public double MinConfidenceValue
        {
            get => _minConfidenceValue;
            set => Set(ref _minConfidenceValue, value);
        }

        public double MaxConfidenceValue
        {
            get => _maxConfidenceValue;
            set => Set(ref _maxConfidenceValue, value);
        }

        public double MinSpeedValue
        {
            get => _minSpeedValue;
            set => Set(ref _minSpeedValue, value);
        }

        public double MaxSpeedValue
        {
            get => _maxSpeedValue;
            set => Set(ref _maxSpeedValue, value);
        }

        /// <summary>
        /// Mirrors Initialize: the optional parameter handlers are detached only when present, and
        /// the speed handlers come last, behind an early return when there is no speed signal.
        /// </summary>
        public void Dispose()
        {
            _distanceRangeCalc.PropertyChanged -= DistanceRangeCalcOnPropertyChanged;

            if (_minDistanceParameter != null)
            {
                _minDistanceParameter.ValueChanged -= MinDistanceParameter_ValueChanged;
            }

            if (_maxDistanceParameter != null)
            {
                _maxDistanceParameter.ValueChanged -= MaxDistanceParameter_ValueChanged;
            }

            _distanceSignal.IsActiveChanged -= DistanceSignal_IsActiveChanged;
            _distanceSignal.Signaled -= DistanceSignal_Signaled;
            _distanceSignal.NumberFormatChanged -= DistanceValueSignal_NumberFormatChanged;

            _confidenceSignal.IsActiveChanged -= ConfidenceSignal_IsActiveChanged;
            _confidenceSignal.Signaled -= ConfidenceSignal_Signaled;
            _confidenceSignal.NumberFormatChanged -= ConfidenceSignal_NumberFormatChanged;

            if (_speedSignal == null)
            {
                return;
            }

            _speedSignal.IsActiveChanged -= SpeedSignal_IsActiveChanged;
            _speedSignal.Signaled -= SpeedSignal_Signaled;
            _speedSignal.NumberFormatChanged -= SpeedSignal_NumberFormatChanged;
        }

        /// <summary>
        /// The event args are ignored; the parameter's current ScaledValue is read instead.
        /// </summary>
        private void MaxDistanceParameter_ValueChanged(object sender, Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ValueChangedEventArgs<object> e)
        {
            MaxDistanceValue = _maxDistanceParameter.ScaledValue;
        }

        private void MinDistanceParameter_ValueChanged(object sender, Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ValueChangedEventArgs<object> e)
        {
            MinDistanceValue = _minDistanceParameter.ScaledValue;
        }

        private void Initialize()
        {
            // The calculator is created even when distance parameters exist, because Dispose
            // detaches from it unconditionally.
            _distanceRangeCalc = new AutoRangeCalculator(x => 1);
            _distanceRangeCalc.PropertyChanged += DistanceRangeCalcOnPropertyChanged;

            if (_minDistanceParameter != null)
            {
                _minDistanceParameter.ValueChanged += MinDistanceParameter_ValueChanged;
                // The current value is copied right after subscribing so the scale is right before
                // the first change event.
                MinDistanceValue = _minDistanceParameter.ScaledValue;
            }

            if (_maxDistanceParameter != null)
            {
                _maxDistanceParameter.ValueChanged += MaxDistanceParameter_ValueChanged;
                MaxDistanceValue = _maxDistanceParameter.ScaledValue;
            }

            _distanceSignal.IsActiveChanged += DistanceSignal_IsActiveChanged;
            _distanceSignal.Signaled += DistanceSignal_Signaled;
            _distanceSignal.NumberFormatChanged += DistanceValueSignal_NumberFormatChanged;
            // Readings start as NaN so the texts show "---" until the first sample; the field
            // starts at 0, so this write does raise the text change.
            DistanceValue = double.NaN;

            _confidenceSignal.IsActiveChanged += ConfidenceSignal_IsActiveChanged;
            _confidenceSignal.Signaled += ConfidenceSignal_Signaled;
            _confidenceSignal.NumberFormatChanged += ConfidenceSignal_NumberFormatChanged;
            ConfidenceValue = double.NaN;

            // Confidence is shown on a fixed 0 to 100 scale.
            MinConfidenceValue = 0;
            MaxConfidenceValue = 100;

            if (_speedSignal != null)
            {
                _speedSignal.IsActiveChanged += SpeedSignal_IsActiveChanged;
                _speedSignal.Signaled += SpeedSignal_Signaled;
                _speedSignal.NumberFormatChanged += SpeedSignal_NumberFormatChanged;
                // Speed gets a fixed -4 to 4 scale only when a speed signal exists; otherwise both
                // bounds stay 0.
                MinSpeedValue = -4;
                MaxSpeedValue = 4;
            }

            // Reset outside the if so the speed text reads "---" even when there is no speed
            // signal.
            SpeedValue = double.NaN;
        }

        /// <summary>
        /// After a format change the value is reset to NaN and the text change raised directly,
        /// because Set raises nothing when the value was already NaN.
        /// </summary>
        private void SpeedSignal_NumberFormatChanged(object sender, Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Events.NumberFormatChangedEventArgs e)
        {
            SpeedValue = double.NaN;
            NotifyOfPropertyChange(nameof(SpeedValueText));
        }

        private void SpeedSignal_Signaled(object sender, NumericSignaledEventArgs e)
        {
            SpeedValue = e.ScaledValue;
        }

        /// <summary>
        /// Any change of the active state, on or off, clears the reading until the next sample
        /// arrives.
        /// </summary>
        private void SpeedSignal_IsActiveChanged(object sender, EventArgs e)
        {
            SpeedValue = double.NaN;
        }

        private void ConfidenceSignal_NumberFormatChanged(object sender, Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Events.NumberFormatChangedEventArgs e)
        {
            ConfidenceValue = double.NaN;
            NotifyOfPropertyChange(nameof(ConfidenceValueText));
        }

        private void ConfidenceSignal_Signaled(object sender, NumericSignaledEventArgs e)
        {
            ConfidenceValue = e.ScaledValue;
        }

        private void ConfidenceSignal_IsActiveChanged(object sender, EventArgs e)
        {
            ConfidenceValue = double.NaN;
        }

        private void DistanceSignal_IsActiveChanged(object sender, EventArgs e)
        {
            DistanceValue = double.NaN;
        }

        private void DistanceRangeCalcOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // nameof yields "Bounds", so only changes of the calculator's Bounds property copy the
            // bounds; a null bound becomes 0 through GetValueOrDefault.
            if (e.PropertyName == nameof(_distanceRangeCalc.Bounds))
            {
                MinDistanceValue = _distanceRangeCalc.LowerBound.GetValueOrDefault();
                MaxDistanceValue = _distanceRangeCalc.UpperBound.GetValueOrDefault();
            }
        }

        private void DistanceValueSignal_NumberFormatChanged(object sender, Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Events.NumberFormatChangedEventArgs e)
        {
            DistanceValue = double.NaN;
            NotifyOfPropertyChange(nameof(DistanceValueText));
        }

        private void DistanceSignal_Signaled(object sender, NumericSignaledEventArgs e)
        {
            DistanceValue = e.ScaledValue;

            // Without a max parameter each sample goes to the calculator, whose Bounds change
            // events then set MinDistanceValue and MaxDistanceValue; a min parameter alone doesn't
            // select the other branch, so these bounds can overwrite the value it set.
            if (_maxDistanceParameter == null)
            {
                _distanceRangeCalc.UpdateBounds(e.ScaledValue);
            }
            else
            {
                // With a max parameter the bounds are re-read from the parameters on every sample,
                // on top of their own ValueChanged handlers.
                MaxDistanceValue = _maxDistanceParameter.ScaledValue;
                // The min parameter is optional; without it the lower bound is left as it is.
                if (_minDistanceParameter != null)
                {
                    MinDistanceValue = _minDistanceParameter.ScaledValue;
                }
            }
        }

        /// <summary>
        /// NaN gives "---"; a number is formatted by CultureUtils with the given format, or
        /// NumberFormat.Default when null, and a null result becomes an empty string.
        /// </summary>
        private string GetValueAsString(double value, NumberFormat? numberFormat)
        {
            string returnValue;
            if (!double.IsNaN(value))
            {
                returnValue = CultureUtils.ToNumberString(value, numberFormat ?? NumberFormat.Default);
                if (returnValue == null)
                {
                    return "";
                }
            }
            else
            {
                returnValue = "---";
            }

            return returnValue;
        }

        public Brush LineColor
        {
            get => _lineColor;
            set => Set(ref _lineColor, value);
        }

        public bool Visible
        {
            get => _visible;
            set
            {
                // The result of Set is ignored, so the handler is told the visibility on every
                // write, even an unchanged one; each of the object's signals is shown or hidden by
                // its Id.
                Set(ref _visible, value);

                if (_handler != null)
                {
                    _handler.SetObjectVisibility(_distanceSignal.Id, value);
                    _handler.SetObjectVisibility(_confidenceSignal.Id, value);
                    if (_speedSignal != null)
                    {
                        _handler.SetObjectVisibility(_speedSignal.Id, value);
                    }
                }
            }
        }

        /// <summary>
        /// Colour and visibility are read from the distance signal only. _visible is written
        /// directly, skipping the Visible setter, so the value just read isn't pushed back to the
        /// handler, and the change is then raised by hand. Passing null detaches the handler but
        /// keeps the current colour and visibility.
        /// </summary>
        public void SetHandler(IChartSignalHandler handler)
        {
            _handler = handler;

            if (_handler != null)
            {
                LineColor = _handler.GetSignalColor(_distanceSignal.Id);
                _visible = _handler.GetObjectVisibility(_distanceSignal.Id);
                NotifyOfPropertyChange(nameof(Visible));
            }
        }
    }
}
