/*
 * Draws a draggable slider line on a chart and keeps it in step with a value held by an
 * IValueHandler. A value read from the handler is stored unscaled in _value, turned into axis
 * units by Offset + value * Factor, and pushed to the thumb, title, value text, line and the two
 * fill bands. The user drags the thumb and the drag is clamped to range limits. On release the
 * position is unscaled and written back to the handler, and the device is read again to check the
 * write took effect. Axis range, axis reversal, config factor/offset, visibility conditions and
 * limiting parameters each trigger a redraw through event handlers subscribed in the constructor
 * and removed in Dispose.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Events;
using Ralrarex.Common.SensorPlugin.ValueHandler;
using Ralrarex.Common.Utils;
using Ralrarex.Visuals.ChartArea.Charts.Axes;
using Ralrarex.Visuals.SensorPlugin.VisibilityConditions;
using Caliburn.Micro;
using ElvaRo.WPF.Charting;
using ElvaRo.WPF.Charting.Annotations;
using ElvaRo.WPF.Charting.Axes;
using ElvaRo.WPF.Charting.SeriesXY;
using Ralrarex.Common.Logging;
using ScaleType = Ralrarex.Visuals.ChartArea.Charts.Axes.ScaleType;

namespace Ralrarex.Visuals.ChartArea.Charts.Sliders;

/// <summary>
/// Slider whose raw value type is T, the type the value handler stores. All chart objects are
/// touched through ChartUtils.ExecuteOnUiThread and bracketed by BeginUpdate/EndUpdate on _lc,
/// often nested inside an outer Begin/End pair opened by the caller.
/// </summary>
public class ChartSlider<T> : IChartSlider
{
    #region Dependency Injection Fields

    /// <summary>
    /// Applies the look of bands, thumb, text annotations and line, and switches the line between
    /// dragged and dropped styles.
    /// </summary>
    private readonly ChartConfigurator _chartConfigurator;
    private readonly ChartSliderConfig _config;
    private readonly LanneRen _lc;
    private readonly PrimaryAxisX _primaryAxisX;
    private readonly PrimaryAxisY _primaryAxisY;
    /// <summary>
    /// Optional callback run at the end of UpdateRangeLimits, after this slider's limits are
    /// recomputed.
    /// </summary>
    private readonly Action _updateRangeLimitsFromDependentSlider;
    private readonly IVisibilityCondition _visibilityCondition;

    #endregion

    #region Fields and Constants

    /// <summary>
    /// Raw, unscaled value last accepted from the handler. It is NaN until SetValueInitially reads
    /// the handler in the constructor.
    /// </summary>
    private double _value = double.NaN;

    /// <summary>
    /// Set first thing in Dispose so queued SetValueToUiControls calls return without touching
    /// annotations that are already disposed.
    /// </summary>
    private bool _isDisposed;
    private bool _isLowerBandVisible;
    private bool _isUpperBandVisible;
    private bool _isVisible;

    /// <summary>
    /// Owns the drawn line. Its Value is in scaled axis units and is the source of the number shown
    /// in the value annotation.
    /// </summary>
    private ChartSliderLineHelper _lineHelper;

    private Band _lowerBand;

    /// <summary>
    /// Optional long parameter whose active state picks which band is filled. The two Enum fields
    /// below are the states it is tested against.
    /// </summary>
    private ILongParameter _lowerUpperBandVisibilityParameter;

    private Enum _stateValueLowerFill;
    private Enum _stateValueUpperFill;

    private AnnotationXY _thumbAnnotation;
    /// <summary>
    /// Stored as [width, height] in screen pixels, captured after the thumb is customized. The
    /// pressed size is each dimension plus 3, so a 10x20 thumb grows to 13x23 while held.
    /// </summary>
    private double[] _thumbSizeNormal;
    private double[] _thumbSizePressed;

    private AnnotationXY _titleAnnotation;

    // Unit is used to be included in value text of value annotation
    private Unit _unit;
    private Band _upperBand;
    private AnnotationXY _valueAnnotation;

    private IValueHandler<T> _valueHandler;

    /// <summary>
    /// Lowest scaled value the thumb may be dragged to. Recomputed by UpdateRangeLimits from the
    /// axis and the lower limiting parameters, and only ever raised during a drag.
    /// </summary>
    public double LowerRangeLimit;

    /// <summary>
    /// Highest scaled value the thumb may be dragged to. It mirrors LowerRangeLimit, using the axis
    /// maximum and the upper limiting parameters.
    /// </summary>
    public double UpperRangeLimit;

    #endregion

    #region Constructors and Destructors

    public ChartSlider(IValueHandler<T> valueHandler, PrimaryAxisX primaryAxisX,
        PrimaryAxisY primaryAxisY, ChartSliderConfig config, ChartConfigurator chartConfigurator,
        Action updateRangeLimitsFromDependentSlider = null)
    {
        // The chart must come from the config. A null AssignedChart stops construction before
        // anything is drawn.
        _lc = config.AssignedChart ?? throw new ArgumentNullException(nameof(config.AssignedChart));
        _primaryAxisX = primaryAxisX;
        _primaryAxisY = primaryAxisY;

        _chartConfigurator = chartConfigurator;

        _updateRangeLimitsFromDependentSlider = updateRangeLimitsFromDependentSlider;

        _config = config;

        // A vertical slider moves along X, so its value carries the X axis unit. A horizontal
        // slider takes the Y axis unit.
        _unit = IsVertical ? _primaryAxisX.Config.Unit : _primaryAxisY.Config.Unit;

        _visibilityCondition = _config.VisibilityCondition;

        // The handler must exist before SetValueInitially reads it. When no handler is passed, it
        // is built from the config parameter.
        InitializeValueHandler(valueHandler, _config.Parameter);

        // Attention: everything from here until "EndUpdate()" including all calls should take place in one Lc update block
        BeginLcUpdateOnUiThread();

        // The bands and annotations are created first, because the customizing, rail and value
        // steps below write to them. The line is created next, since SetValueInitially sets its
        // value.
        InitializeBands();
        CustomizeBands();

        InitializeAnnotations();
        CustomizeThumbAnnotation();
        CustomizeTitleAndValueAnnotation();

        InitializeLine();
        CustomizeLine();

        // The limits are computed before the initial value is placed, so the first drag already
        // clamps against them.
        UpdateRangeLimits();
        UpdateRailAxisValue();
        SetValueInitially();

        EndLcUpdateOnUiThread();

        // Events are hooked only after every chart object exists and holds its first value. A
        // handler fired earlier would find null annotations or a NaN value.
        _thumbAnnotation.MouseDown += MouseDownOnThumb;
        _thumbAnnotation.DraggedByUser += ThumbDraggedByUser;
        _thumbAnnotation.MouseUp += MouseUpOnThumb;

        _primaryAxisX.RangeChanged += PrimaryAxisX_RangeChanged;
        _primaryAxisY.RangeChanged += PrimaryAxisY_RangeChanged;
        _primaryAxisY.ReversedStateChanged += PrimaryAxisY_ReversedStateChanged;

        _config.FactorChanged += Config_FactorChanged;
        _config.OffsetChanged += Config_OffsetChanged;

        // Visibility is evaluated once here, after the update block closes, so the first state
        // matches the condition and the axis range.
        UpdateVisibility();
        if (_visibilityCondition != null)
            _visibilityCondition.VisibilityChanged += VisibilityCondition_VisibilityChanged;

        // Each lower and upper limiting parameter recomputes the range limits whenever its value
        // changes.
        AddEventHandlersToLimitingParameters();
    }

    #endregion

    #region Public Events

    /// <summary>
    /// Carries ScaledValue, not the raw value. It is raised after a confirmed write and after a
    /// config factor or offset change.
    /// </summary>
    public event EventHandler<SliderScaledValueChangedEventArgs> ScaledValueChanged;

    #endregion

    #region Public Properties

    private bool IsVertical => _config.Orientation == SliderOrientation.Vertical;

    public SliderOrientation Orientation => _config.Orientation;

    public string Title
    {
        get => _titleAnnotation.Text;
        // Only the annotation text holds the title, so the getter reads straight from it.
        set => ChartUtils.ExecuteOnUiThread(() => { _titleAnnotation.Text = value; });
    }

    public double Value {
        get => _value;
        set {
            // The comparison is on scaled values with a small tolerance, so a drag that lands at
            // the same scaled spot causes no device write.
            if(ValuesAreEqual(_value, value))
            {
                return;
            }

            // SetValueAsync is not awaited here. The setter returns at once, and _value changes
            // only after the write is checked.
            SetValueAsync(value);
        }
    }

    public double ScaledValue => ScaleValue(Value);

    /// <summary>
    /// The flag is stored right away. The band is shown and, when visible, stretched from the axis
    /// start up to the current scaled value on the UI thread.
    /// </summary>
    public bool IsLowerBandVisible
    {
        get => _isLowerBandVisible;
        set
        {
            _isLowerBandVisible = value;
            ChartUtils.ExecuteOnUiThread(() =>
            {
                _lc.BeginUpdate();
                _lowerBand.Visible = _isLowerBandVisible;
                if (_isLowerBandVisible)
                {
                    UpdateLowerBandValues();
                }
                _lc.EndUpdate();
            });
        }
    }

    /// <summary>
    /// Same as IsLowerBandVisible, but this band spans from the current scaled value to the axis
    /// end.
    /// </summary>
    public bool IsUpperBandVisible
    {
        get => _isUpperBandVisible;
        set
        {
            _isUpperBandVisible = value;
            ChartUtils.ExecuteOnUiThread(() =>
            {
                _lc.BeginUpdate();
                _upperBand.Visible = _isUpperBandVisible;
                if (_isUpperBandVisible)
                {
                    UpdateUpperBandValues();
                }
                _lc.EndUpdate();
            });
        }
    }

    /// <summary>
    /// The thumb is left alone when the config is read-only, so a read-only thumb, hidden at setup,
    /// stays hidden when the slider is shown.
    /// </summary>
    public bool IsVisible
    {
        get => _isVisible;
        set
        {
            _isVisible = value;
            ChartUtils.ExecuteOnUiThread(() =>
            {
                _lc.BeginUpdate();
                if (!_config.IsReadOnly)
                {
                    _thumbAnnotation.Visible = _isVisible;
                }
                _titleAnnotation.Visible = _isVisible;
                _valueAnnotation.Visible = _isVisible;

                _lineHelper.IsVisible = _isVisible;
                _lc.EndUpdate();
            });
        }
    }

    /// <summary>
    /// Changing the unit rewrites the value text at once, using the line's current value.
    /// </summary>
    public Unit Unit
    {
        get => _unit;
        set
        {
            _unit = value;
            UpdateTextOnValueAnnotation();
        }
    }

    /// <summary>
    /// True only when the list exists and has at least one entry. An empty list counts as no upper
    /// limit, so the axis maximum is used.
    /// </summary>
    private bool HasUpperLimitParameters => _config.UpperLimitParameters != null &&
                                            _config.UpperLimitParameters.Any();

    private bool HasLowerLimitParameters => _config.LowerLimitParameters != null &&
                                            _config.LowerLimitParameters.Any();

    #endregion

    #region IDisposable Implementation

    /// <summary>
    /// Handlers are removed before the chart objects are disposed, so no late axis, config or
    /// handler event reaches a disposed annotation. The config and a disposable value handler are
    /// disposed too, so the slider owns both.
    /// </summary>
    public void Dispose()
    {
        _isDisposed = true;
        _thumbAnnotation.MouseDown -= MouseDownOnThumb;
        _thumbAnnotation.DraggedByUser -= ThumbDraggedByUser;
        _thumbAnnotation.MouseUp -= MouseUpOnThumb;

        _primaryAxisX.RangeChanged -= PrimaryAxisX_RangeChanged;
        _primaryAxisY.RangeChanged -= PrimaryAxisY_RangeChanged;
        _primaryAxisY.ReversedStateChanged -= PrimaryAxisY_ReversedStateChanged;

        _config.FactorChanged -= Config_FactorChanged;
        _config.OffsetChanged -= Config_OffsetChanged;
        _config.Dispose();

        if(_visibilityCondition != null)
            _visibilityCondition.VisibilityChanged -= VisibilityCondition_VisibilityChanged;

        if(_lowerUpperBandVisibilityParameter != null)
        {
            _lowerUpperBandVisibilityParameter.ValueChanged -= InnerOuterBandVisibilityParameter_ValueChanged;
        }

        _valueHandler.ValueChanged -= ValueHandler_ValueChanged;
        if(_valueHandler is IDisposable disposableHandler)
        {
            disposableHandler.Dispose();
        }

        // This removes and disposes only the annotations and bands created by this slider.
        _lc.ViewXY.Annotations.Remove(_thumbAnnotation);
        _lc.ViewXY.Annotations.Remove(_titleAnnotation);
        _lc.ViewXY.Annotations.Remove(_valueAnnotation);
        _lc.ViewXY.Bands.Remove(_lowerBand);
        _lc.ViewXY.Bands.Remove(_upperBand);
        _thumbAnnotation.Dispose();
        _titleAnnotation.Dispose();
        _valueAnnotation.Dispose();
        _lowerBand.Dispose();
        _upperBand.Dispose();

        RemoveEventHandlersFromLimitingParameters();

        _lineHelper.Dispose();
    }
    #endregion

    #region Public Methods

    /// <summary>
    /// A second call first unhooks the previous parameter, so one parameter change never fires the
    /// handler twice. The new state is applied at once, before subscribing.
    /// </summary>
    public void BindLowerUpperBandVisibilityToParameter(ILongParameter parameter, Enum lowerBandIsVisibleState, Enum upperBandIsVisibleState)
    {
        if (_lowerUpperBandVisibilityParameter != null)
        {
            _lowerUpperBandVisibilityParameter.ValueChanged -= InnerOuterBandVisibilityParameter_ValueChanged;
        }

        _lowerUpperBandVisibilityParameter = parameter;
        _stateValueLowerFill = lowerBandIsVisibleState;
        _stateValueUpperFill = upperBandIsVisibleState;

        UpdateVisibilityOnBandsFromParameter();

        _lowerUpperBandVisibilityParameter.ValueChanged += InnerOuterBandVisibilityParameter_ValueChanged;
    }

    /// <summary>
    /// The lower state is tested first, so if both states are active only the lower band is shown.
    /// If neither is active, both bands are hidden. Does nothing until a parameter has been bound.
    /// </summary>
    public void UpdateVisibilityOnBandsFromParameter()
    {
        if (_lowerUpperBandVisibilityParameter == null)
        {
            return;
        }

        BeginLcUpdateOnUiThread();
        if (_lowerUpperBandVisibilityParameter.IsStateActive(_stateValueLowerFill))
        {
            IsLowerBandVisible = true;
            IsUpperBandVisible = false;
        }
        else if (_lowerUpperBandVisibilityParameter.IsStateActive(_stateValueUpperFill))
        {
            IsLowerBandVisible = false;
            IsUpperBandVisible = true;
        }
        else
        {
            IsLowerBandVisible = false;
            IsUpperBandVisible = false;
        }
        UpdateVisibility();
        EndLcUpdateOnUiThread();
    }

    /// <summary>
    /// Re-places the title and value labels next to the current line position.
    /// </summary>
    public void UpdateRelativeOffsetOfTitleAndValueAnnotation()
    {
        BeginLcUpdateOnUiThread();
        CalculateRelativeAnnotationOffset(_titleAnnotation, AnnotationType.Title);
        CalculateRelativeAnnotationOffset(_valueAnnotation, AnnotationType.Value);
        EndLcUpdateOnUiThread();
    }

    /// <summary>
    /// A missing condition counts as fulfilled. Only bands already flagged visible follow the
    /// condition. The slider parts are shown only when the scaled value lies on its value axis and
    /// the condition holds.
    /// </summary>
    public void UpdateVisibility()
    {
        var visibilityCondition = _config.VisibilityCondition;
        var visConFullFilled = true;
        if (visibilityCondition != null)
        {
            visConFullFilled = visibilityCondition.IsFulfilled;
        }

        BeginLcUpdateOnUiThread();
        if (IsLowerBandVisible)
        {
            ChartUtils.ExecuteOnUiThread(() =>
            {
                _lowerBand.Visible = visConFullFilled;
            });
        }

        if(IsUpperBandVisible)
        {
            ChartUtils.ExecuteOnUiThread(() =>
            {
                _upperBand.Visible = visConFullFilled;
            });
        }

        var visibility = CheckIfValueIsInsideRange();
        IsVisible = visibility && visConFullFilled;
        EndLcUpdateOnUiThread();
    }


    /// <summary>
    /// Pins the slider to the edge of the axis it does not move along. For a vertical slider on a Y
    /// axis from 0 to 10, the thumb sits at Y 10, or at Y 0 when the axis is reversed, and the
    /// labels go to top, middle (5) or bottom.
    /// </summary>
    public void UpdateRailAxisValue()
    {
        if (IsVertical)
        {
            var topAxisYValue = _config.AssignedAxisY.Reversed ? _config.AssignedAxisY.Minimum : _config.AssignedAxisY.Maximum;
            var bottomAxisYValue = _config.AssignedAxisY.Reversed ? _config.AssignedAxisY.Maximum : _config.AssignedAxisY.Minimum;

            // Middle is the plain average of minimum and maximum, so reversal does not change it.
            // Any other enum value throws.
            var annotationTargetAxisValueY = _config.TitleVerticalLocation switch
            {
                ChartSliderVerticalTitleLocation.Top => topAxisYValue,
                ChartSliderVerticalTitleLocation.Middle => (_config.AssignedAxisY.Minimum +  _config.AssignedAxisY.Maximum) / 2,
                ChartSliderVerticalTitleLocation.Bottom => bottomAxisYValue,
                _ => throw new ArgumentOutOfRangeException(),
            };

            ChartUtils.ExecuteOnUiThread(() =>
            {
                _lc.BeginUpdate();
                _thumbAnnotation.LocationAxisValues.Y = topAxisYValue;
                _titleAnnotation.TargetAxisValues.Y = annotationTargetAxisValueY;
                _valueAnnotation.TargetAxisValues.Y = annotationTargetAxisValueY;

                _lc.EndUpdate();
            });

        }
        else
        {
            var rightAxisXValue = _config.AssignedAxisX.Reversed ? _config.AssignedAxisX.Minimum : _config.AssignedAxisX.Maximum;
            var leftAxisXValue = _config.AssignedAxisX.Reversed ? _config.AssignedAxisX.Maximum : _config.AssignedAxisX.Minimum;


            // Horizontal sliders offer only Left and Right. Any other value throws.
            var annotationTargetAxisValueX = _config.TitleHorizontalLocation switch
            {
                ChartSliderHorizontalTitleLocation.Left => leftAxisXValue,
                ChartSliderHorizontalTitleLocation.Right => rightAxisXValue,
                _ => throw new ArgumentOutOfRangeException(),
            };

            ChartUtils.ExecuteOnUiThread(() =>
            {
                _lc.BeginUpdate();
                _thumbAnnotation.LocationAxisValues.X = rightAxisXValue;
                _titleAnnotation.TargetAxisValues.X = annotationTargetAxisValueX;
                _valueAnnotation.TargetAxisValues.X = annotationTargetAxisValueX;
                _lc.EndUpdate();
            });

        }
    }

    /// <summary>
    /// Copies the thumb's current position into the title, the value label and the line. This makes
    /// the labels follow the clamped thumb during a drag, before any value is written.
    /// </summary>
    public void UpdateValueOnSecondaryUiControls()
    {
        ChartUtils.ExecuteOnUiThread(() =>
        {
            _lc.BeginUpdate();
            if (IsVertical)
            {
                _thumbAnnotation.LocationAxisValues.X = _thumbAnnotation.LocationAxisValues.X;
                _titleAnnotation.TargetAxisValues.X = _thumbAnnotation.LocationAxisValues.X;
                _valueAnnotation.TargetAxisValues.X = _thumbAnnotation.LocationAxisValues.X;
                _lineHelper.Value = _thumbAnnotation.LocationAxisValues.X;
            }
            else
            {
                _thumbAnnotation.LocationAxisValues.Y = _thumbAnnotation.LocationAxisValues.Y;
                _titleAnnotation.TargetAxisValues.Y = _thumbAnnotation.LocationAxisValues.Y;
                _valueAnnotation.TargetAxisValues.Y = _thumbAnnotation.LocationAxisValues.Y;
                _lineHelper.Value = _thumbAnnotation.LocationAxisValues.Y;
            }
            _lc.EndUpdate();
        });
    }

    /// <summary>
    /// The limits come from the axis on which the slider moves, narrowed by the limiting
    /// parameters. The dependent-slider callback then runs with the new limits in place.
    /// </summary>
    public void UpdateRangeLimits()
    {
        UpperRangeLimit = GetUpperLimit();
        LowerRangeLimit = GetLowerLimit();
        _updateRangeLimitsFromDependentSlider?.Invoke();
    }

    /// <summary>
    /// The lower band runs from the minimum of the value axis (X when vertical, Y when horizontal)
    /// to the current scaled value.
    /// </summary>
    public void UpdateLowerBandValues()
    {
        var axisX = _config.AssignedAxisX;
        var axisY = _config.AssignedAxisY;

        ChartUtils.ExecuteOnUiThread(() =>
        {
            _lc.BeginUpdate();
            _lowerBand.ValueBegin = IsVertical ? axisX.Minimum : axisY.Minimum;
            _lowerBand.ValueEnd = ScaledValue;
            _lc.EndUpdate();
        });
    }

    /// <summary>
    /// The upper band runs from the current scaled value to the maximum of the value axis.
    /// </summary>
    public void UpdateUpperBandValues()
    {
        var axisX = _config.AssignedAxisX;
        var axisY = _config.AssignedAxisY;

        ChartUtils.ExecuteOnUiThread(() =>
        {
            _lc.BeginUpdate();
            _upperBand.ValueEnd = IsVertical ? axisX.Maximum : axisY.Maximum;
            _upperBand.ValueBegin = ScaledValue;
            _lc.EndUpdate();
        });
    }

    /// <summary>
    /// After a confirmed write, _value is read back from the handler, not taken from valueToWrite,
    /// so the slider shows what the handler holds, which may be converted or rounded. If the write
    /// is not confirmed, only the UI is redrawn from the old _value, which snaps the thumb back.
    /// </summary>
    public async Task SetValueAsync(double valueToWrite)
    {
        if (await WriteAndValidateValue(valueToWrite))
        {
            _value = _valueHandler.GetValueAsDouble();
            await SetValueToUiControlsAsync();
            await FireValueChangedEventOnUIThreadAsync();
        }
        else
        {
            await SetValueToUiControlsAsync();
        }
    }

    #endregion

    #region Private Methods

    /// <summary>
    /// Converts a raw value to axis units. With Offset 2 and Factor 10, a raw 3 becomes 32.
    /// </summary>
    private double ScaleValue(double value) => _config.Offset + value * _config.Factor;

    /// <summary>
    /// The inverse of ScaleValue, so 32 gives back 3 with the same config. With a Factor of 0, the
    /// double division gives infinity or NaN.
    /// </summary>
    private double UnscaleValue(double value) => (value - _config.Offset) / _config.Factor;

    /// <summary>
    /// Runs inside the constructor's update block. It calls the synchronous redraw directly rather
    /// than through the async UI dispatch.
    /// </summary>
    private void SetValueInitially()
    {
        _value = _valueHandler.GetValueAsDouble();
        SetValueToUiControls();
    }

    private async Task SetValueToUiControlsAsync()
    {
        await Execute.OnUIThreadAsync(SetValueToUiControls);
    }

    /// <summary>
    /// Redraws every part from the current _value: thumb and line, label offsets, optionally the
    /// secondary controls, the visible bands, visibility and text. All of it runs in one update
    /// block.
    /// </summary>
    private Task SetValueToUiControls()
    {
        if (_isDisposed)
        {
            return Task.CompletedTask;
        }

        BeginLcUpdateOnUiThread();
        UpdateThumbAndLineValues();
        UpdateRelativeOffsetOfTitleAndValueAnnotation();
        if(_config.KeepSliderInChartRange)
        {
            UpdateValueOnSecondaryUiControls();
        }
        if(IsLowerBandVisible)
        {
            UpdateLowerBandValues();
        }
        if (IsUpperBandVisible)
        {
            UpdateUpperBandValues();
        }
        UpdateVisibility();
        UpdateTextOnValueAnnotation();
        EndLcUpdateOnUiThread();
        return Task.CompletedTask;
    }

    /// <summary>
    /// Either a handler or a device parameter must be given. A handler built here treats only
    /// changes beyond the ValuesAreEqual tolerance as changes, and pulls the device value at once
    /// so the first read is current.
    /// </summary>
    private void InitializeValueHandler(IValueHandler<T> valueHandler, IDeviceParameter parameter)
    {
        if(valueHandler == null)
        {
            if(parameter == null)
            {
                throw new ArgumentNullException("valueHandler && parameter");
            }
            _valueHandler = new ParameterValueHandler<T>(parameter, (x, y) => !ValuesAreEqual(x, y));
            ((IDeviceDependentValueHandler<T>)_valueHandler).UpdateFromDevice();
        }
        else
        {
            _valueHandler = valueHandler;
        }

        _valueHandler.ValueChanged += ValueHandler_ValueChanged;
    }


    /// <summary>
    /// Both values are scaled before the comparison, so the tolerance applies in axis units.
    /// </summary>
    private bool ValuesAreEqual(double value1, double value2)
    {
        return DoubleEx.EqualsToOneThousandth(ScaleValue(value1), ScaleValue(value2));
    }

    /// <summary>
    /// The text is built from the line's value, not from _value, so during a drag it shows the live
    /// position before anything is written.
    /// </summary>
    private void UpdateTextOnValueAnnotation()
    {
        ChartUtils.ExecuteOnUiThread(() =>
        {
            _valueAnnotation.Text = $"{CultureUtils.ToNumberString(_lineHelper.Value, _config.NumberFormat.GetDescription())} {Unit.GetDescription()}";
        });
    }

    /// <summary>
    /// The offsets are in pixels relative to the annotation's target point. For a vertical slider,
    /// X moves the label left or right of the line and Y stacks title and value. For a horizontal
    /// slider, Y moves the labels to the side of the line that has room, and X slides them along
    /// it.
    /// </summary>
    private void CalculateRelativeAnnotationOffset(AnnotationXY annotation, AnnotationType annotationType)
    {
        // Values are in pixels

        double annotationLocationRelativeOffsetX;
        double annotationLocationRelativeOffsetY;
        var annotationSizeWidth = annotation.SizeScreenCoords.Width;

        if (IsVertical)
        {
            annotationLocationRelativeOffsetX = CalculateXOffset(annotation.TargetAxisValues.X,
                annotation.SizeScreenCoords.Width, _config.AssignedAxisX.Minimum, _config.AssignedAxisX.Maximum,
                _config.TitleHorizontalLocation);

            annotationLocationRelativeOffsetY = CalculateYOffset(annotationType);
        }
        else
        {
            var annotationAxisYLocation = annotation.TargetAxisValues.Y;

            var threshold1 = CalculateThresholdForLowerSideAnnotation();
            var threshold2 = CalculateThresholdForUpperSideAnnotation();

            // Near the top of the Y axis, the labels move to the opposite side. For example, on a
            // linear 0 to 100 axis, a line at 95 is above the threshold of 90 and gets title 10
            // and value 25, with the signs flipped when the axis is reversed.
            if (annotationAxisYLocation > threshold1)
            {
                annotationLocationRelativeOffsetY = annotationType == AnnotationType.Title
                    ? (_primaryAxisY.Reversed ? -25 : 10)
                    : (_primaryAxisY.Reversed ? -10 : 25);
            }
            else if (annotationAxisYLocation < threshold2)
            {
                annotationLocationRelativeOffsetY = annotationType == AnnotationType.Title
                    ? (_primaryAxisY.Reversed ? 10 : -25)
                    : (_primaryAxisY.Reversed ? 25 : -10);
            }
            else
            {
                // Between the two thresholds, title and value sit on opposite sides of the line,
                // 10 pixels each way.
                annotationLocationRelativeOffsetY = annotationType == AnnotationType.Title ? -10 : 10;
            }

            var multiplier = _config.TitleHorizontalLocation switch
            {
                ChartSliderHorizontalTitleLocation.Left => 1,
                ChartSliderHorizontalTitleLocation.Right => -1,
                _ => throw new ArgumentOutOfRangeException(),
            };

            // Rule: shift annotation text label to middle of slider line
            annotationLocationRelativeOffsetX = multiplier * 2.0/3.0 * annotationSizeWidth;
        }

        ChartUtils.ExecuteOnUiThread(() =>
        {
            _lc.BeginUpdate();
            annotation.LocationRelativeOffset.X = annotationLocationRelativeOffsetX;
            annotation.LocationRelativeOffset.Y = annotationLocationRelativeOffsetY;
            _lc.EndUpdate();
        });
    }

    /// <summary>
    /// The value label always sits 15 pixels further along Y than the title: 0/15 in the middle,
    /// -35/-20 at the bottom, and 20/35 at the top or for any other location.
    /// </summary>
    private double CalculateYOffset(AnnotationType annotationType)
    {
        return _config.TitleVerticalLocation switch
        {
            ChartSliderVerticalTitleLocation.Middle => annotationType == AnnotationType.Title ? 0 : 15,
            ChartSliderVerticalTitleLocation.Bottom => annotationType == AnnotationType.Title ? -35 : -20,
            _ => (annotationType == AnnotationType.Title) ? 20 : 35,
        };

    }

    /// <summary>
    /// Flips the label to the other side of the line near an axis end. On a 0 to 100 axis the
    /// thresholds are 15 and 85. With Left, a line at 10 gives +width/2 and one at 50 gives
    /// -width/2. With Right, 50 gives +width/2 and 90 gives -width/2.
    /// </summary>
    private double CalculateXOffset(double sliderValue, double controlWidthPx, double axisMin, double axisMax,
        ChartSliderHorizontalTitleLocation titleHorizontalLocation = ChartSliderHorizontalTitleLocation.Left)
    {
        // if slider value is on the extreme left (start of range), set operator at the extreme right
        var axisRange = Math.Abs(axisMax - axisMin);
        var thresholdExtremeLeftRight = axisMin + axisRange * 0.15; // separates the slider area into 'extreme left' and 'else'
        var thresholdExtremeRightLeft = axisMin + axisRange * 0.85; // separates the slider area into 'extreme right' and 'else'

        if (titleHorizontalLocation == ChartSliderHorizontalTitleLocation.Right)
        {
            return sliderValue < thresholdExtremeRightLeft ? controlWidthPx / 2d : -controlWidthPx / 2d;
        }

        return sliderValue > thresholdExtremeLeftRight ? -controlWidthPx / 2d : controlWidthPx / 2d;
    }

    /// <summary>
    /// On a logarithmic axis, the threshold comes from digit counts rather than a fraction of the
    /// range. Maximum 1000 has 4 digits and range 999 has 3, so the weight is 7 - 2*0.6 = 5.8 times
    /// 10^2, giving 580. A linear 0 to 100 axis gives 90.
    /// </summary>
    private double CalculateThresholdForLowerSideAnnotation()
    {
        var yAxis = _config.AssignedAxisY;
        var axisRange = Math.Abs(yAxis.Maximum - yAxis.Minimum);

        if (yAxis.ScaleType == ScaleType.Logarithmic)
        {
            var maxLength = yAxis.Maximum.ToString("0").Length;
            var rangeLength = axisRange.ToString("0").Length;

            var threshold = CalculateThresholdGradientForLowerSideAnnotation(rangeLength) * Math.Pow(10, maxLength - 2);

            return threshold;
        }

        return yAxis.Minimum + axisRange * 0.9;
    }

    /// <summary>
    /// Maximum 1000 and minimum 1 give 1 minimum digit and a 3-digit range, so the weight is 1.2 +
    /// 2*0.36 = 1.92 times 10^0, giving 1.92. A linear 0 to 100 axis gives 10.
    /// </summary>
    private double CalculateThresholdForUpperSideAnnotation()
    {
        var yAxis = _config.AssignedAxisY;
        var axisRange = Math.Abs(yAxis.Maximum - yAxis.Minimum);

        if (yAxis.ScaleType == ScaleType.Logarithmic)
        {
            var minLength = yAxis.Minimum.ToString("0").Length;
            var rangeLength = axisRange.ToString("0").Length;

            var threshold = CalculateThresholdGradientForUpperSideAnnotation(rangeLength) * Math.Pow(10, minLength - 1);

            return threshold;
        }

        return yAxis.Minimum + axisRange * 0.1;
    }


    private enum AnnotationType
    {
        Title,
        Value
    }

    private void InitializeBands()
    {
        ChartUtils.ExecuteOnUiThread(() =>
        {
            _lc.BeginUpdate();
            _lowerBand = new Band(_lc.ViewXY, _config.AssignedAxisX, _config.AssignedAxisY);
            _upperBand = new Band(_lc.ViewXY, _config.AssignedAxisX, _config.AssignedAxisY);
            _lc.ViewXY.Bands.Add(_lowerBand);
            _lc.ViewXY.Bands.Add(_upperBand);
            _lc.EndUpdate();
        });
    }


    /// <summary>
    /// The title text comes from the config here. The Title property later rewrites the same
    /// annotation.
    /// </summary>
    private void InitializeAnnotations()
    {
        ChartUtils.ExecuteOnUiThread(() =>
        {
            _lc.BeginUpdate();
            _thumbAnnotation = new AnnotationXY(_lc.ViewXY, _config.AssignedAxisX, _config.AssignedAxisY);
            _titleAnnotation = new AnnotationXY(_lc.ViewXY,  _config.AssignedAxisX, _config.AssignedAxisY)
            {
                Text = _config.Title
            };
            _valueAnnotation = new AnnotationXY(_lc.ViewXY,  _config.AssignedAxisX, _config.AssignedAxisY);

            _lc.ViewXY.Annotations.Add(_thumbAnnotation);
            _lc.ViewXY.Annotations.Add(_titleAnnotation);
            _lc.ViewXY.Annotations.Add(_valueAnnotation);
            _lc.EndUpdate();
        });
    }

    private void InitializeLine()
    {
        _lineHelper = new ChartSliderLineHelper(_lc, _config);
    }

    /// <summary>
    /// Initial band visibility comes from the config fill flags. The setters below run their own
    /// nested update blocks.
    /// </summary>
    private void CustomizeBands()
    {
        ChartUtils.ExecuteOnUiThread(() =>
        {
            _lc.BeginUpdate();
            _chartConfigurator.CustomizeAsBackgroundBand(_lowerBand, _config.Orientation);
            _chartConfigurator.CustomizeAsBackgroundBand(_upperBand, _config.Orientation);
            IsLowerBandVisible = _config.IsBackgroundLowerFilled;
            IsUpperBandVisible = _config.IsBackgroundUpperFilled;
            _lc.EndUpdate();
        });
    }

    private void CustomizeThumbAnnotation()
    {
        ChartUtils.ExecuteOnUiThread(() =>
        {
            _lc.BeginUpdate();
            _chartConfigurator.CustomizeAsChartSliderThumb(_thumbAnnotation, _config.Color);
            if (_config.IsReadOnly)
            {
                _thumbAnnotation.Visible = false;
            }

            if (IsVertical)
            {
                // A vertical slider turns the thumb by 90 degrees so it lies along its X rail.
                _thumbAnnotation.RotateAngle = 90;
            }
            _lc.EndUpdate();
        });

        // The size is read after customizing, so the pressed size grows from the styled size.
        _thumbSizeNormal = new[] { _thumbAnnotation.SizeScreenCoords.Width, _thumbAnnotation.SizeScreenCoords.Height };
        _thumbSizePressed = new[] { _thumbSizeNormal[0] + 3, _thumbSizeNormal[1] + 3 };
    }

    private void CustomizeTitleAndValueAnnotation()
    {
        _chartConfigurator.CustomizeAsTextAnnotation(_titleAnnotation, _config.Color);
        _chartConfigurator.CustomizeAsTextAnnotation(_valueAnnotation, _config.Color);
    }

    private void CustomizeLine()
    {
        _chartConfigurator.CustomizeAsChartSliderLine(_lineHelper, _config.Color);
    }

    private async Task FireValueChangedEventOnUIThreadAsync()
    {
        await Execute.OnUIThreadAsync(() =>
        {
            ScaledValueChanged?.Invoke(this, new SliderScaledValueChangedEventArgs(ScaledValue));
            return Task.CompletedTask;
        });
    }

    /// <summary>
    /// Convert.ChangeType rounds to the nearest integer when T is integral, with ties going to
    /// even, so 3.6 becomes 4 and 2.5 becomes 2.
    /// </summary>
    private void WriteValueToValueHandler(double valueToWrite)
    {
        var convertedValue = (T) Convert.ChangeType(valueToWrite, typeof(T));
        _valueHandler.SetValue(convertedValue);
    }

    /// <summary>
    /// The handler's change event is unhooked during the write. Otherwise it would call back into
    /// the Value setter and start another write. Without device access, the write counts as
    /// successful. With device access, the value is read back and the write counts as successful
    /// when the device value now differs from the previous _value.
    /// </summary>
    private async Task<bool> WriteAndValidateValue(double valueToWrite)
    {
        _valueHandler.ValueChanged -= ValueHandler_ValueChanged;
        await Task.Run(() =>
        {
            WriteValueToValueHandler(valueToWrite);
        });
        _valueHandler.ValueChanged += ValueHandler_ValueChanged;

        if(!(_valueHandler is IDeviceDependentValueHandler<T> validatableHandler)) // if no device abstraction exists, that means there is no value to check from device
            return true;

        await Task.Run(() => validatableHandler.UpdateFromDevice());

        // Long handlers compare whole numbers. If the old _value was 3.6, it rounds to 4, and a
        // device reading of 4 means nothing changed, so the result is false.
        if(_valueHandler is IValueHandler<long>)
        {
            var integralValue = (long) Math.Round(_value);
            var integralDeviceValue = (long) validatableHandler.GetValueAsDouble();
            return !integralValue.Equals(integralDeviceValue);
        }

        return !ValuesAreEqual(_value, validatableHandler.GetValueAsDouble());
    }

    /// <summary>
    /// This goes through the Value setter, so a value within tolerance of the current one is
    /// ignored, and a different one is written back through SetValueAsync.
    /// </summary>
    private void SetValueFromHandler()
    {
        Value = _valueHandler.GetValueAsDouble();
    }

    /// <summary>
    /// Moves the thumb, both label targets and the line to the scaled value on the axis the slider
    /// moves along.
    /// </summary>
    private void UpdateThumbAndLineValues()
    {
        ChartUtils.ExecuteOnUiThread(() =>
        {
            _lc.BeginUpdate();
            if (IsVertical)
            {
                _thumbAnnotation.LocationAxisValues.X = ScaledValue;
                _titleAnnotation.TargetAxisValues.X = ScaledValue;
                _valueAnnotation.TargetAxisValues.X = ScaledValue;
                _lineHelper.Value = ScaledValue;
            }
            else
            {
                _thumbAnnotation.LocationAxisValues.Y = ScaledValue;
                _titleAnnotation.TargetAxisValues.Y = ScaledValue;
                _valueAnnotation.TargetAxisValues.Y = ScaledValue;
                _lineHelper.Value = ScaledValue;
            }
            _lc.EndUpdate();
        });
    }

    /// <summary>
    /// Clamps first to the range limits and then to the config's MinRange/MaxRange. The config
    /// bounds win when they are tighter.
    /// </summary>
    private void LimitThumbValueByRangeLimitsAndMinMaxFromConfig()
    {
        ChartUtils.ExecuteOnUiThread(() =>
        {
            _lc.BeginUpdate();
            if (IsVertical)
            {
                _thumbAnnotation.LocationAxisValues.X = LimitValueByRangeLimits(_thumbAnnotation.LocationAxisValues.X);
                _thumbAnnotation.LocationAxisValues.X = LimitValueByMinMaxFromConfig(_thumbAnnotation.LocationAxisValues.X);
            }
            else
            {
                _thumbAnnotation.LocationAxisValues.Y = LimitValueByRangeLimits(_thumbAnnotation.LocationAxisValues.Y);
                _thumbAnnotation.LocationAxisValues.Y = LimitValueByMinMaxFromConfig(_thumbAnnotation.LocationAxisValues.Y);
            }
            _lc.EndUpdate();
        });
    }

    /// <summary>
    /// With limits 10 and 90, a value of 95 becomes 90, 5 becomes 10, and 50 stays 50. The upper
    /// check runs first, so if the limits cross, the upper one wins for high values.
    /// </summary>
    private double LimitValueByRangeLimits(double value)
    {
        if (value > UpperRangeLimit)
        {
            return UpperRangeLimit;
        }

        return value < LowerRangeLimit ? LowerRangeLimit : value;
    }

    /// <summary>
    /// A null MaxRange or MinRange leaves that side open, because a lifted comparison with null is
    /// false. With MaxRange 50, a value of 70 becomes 50.
    /// </summary>
    private double LimitValueByMinMaxFromConfig(double value)
    {
        var maxAllowedValue = _config.MaxRange;
        if (maxAllowedValue != null && value > maxAllowedValue)
        {
            return (double)maxAllowedValue;
        }
        var minAllowedValue = _config.MinRange;
        if (minAllowedValue != null && value < minAllowedValue)
        {
            return (double)minAllowedValue;
        }

        return value;
    }

    /// <summary>
    /// A value strictly outside the axis still counts as inside when it equals either end within
    /// tolerance. On a 0 to 100 axis, 50 is inside and 150 is outside.
    /// </summary>
    private bool CheckIfValueIsInsideRange()
    {
        AxisBase axis;
        if (IsVertical)
        {
            axis = _config.AssignedAxisX;
        }
        else
        {
            axis = _config.AssignedAxisY;
        }

        var visibility = ScaledValue < axis.Minimum || ScaledValue > axis.Maximum;
        if (visibility)
        {
            visibility = !(DoubleEx.EqualsToOneThousandth(ScaledValue, axis.Minimum) || DoubleEx.EqualsToOneThousandth(ScaledValue, axis.Maximum));
        }

        return !visibility;
    }

    private void UpdateRangeLimitsFromAxisRanges()
    {
        if (IsVertical)
        {
            UpdateRangeLimitsFromAxisRanges(_config.AssignedAxisX);
        }
        else
        {
            UpdateRangeLimitsFromAxisRanges(_config.AssignedAxisY);
        }
    }

    /// <summary>
    /// This only narrows the limits. If the axis minimum is 20 and LowerRangeLimit is 10, the limit
    /// becomes 20, but a wider axis never loosens a tighter limit.
    /// </summary>
    private void UpdateRangeLimitsFromAxisRanges(AxisBase assignedValueAxis)
    {
        if (assignedValueAxis.Minimum > LowerRangeLimit)
        {
            LowerRangeLimit = assignedValueAxis.Minimum;
        }

        if (assignedValueAxis.Maximum < UpperRangeLimit)
        {
            UpperRangeLimit = assignedValueAxis.Maximum;
        }
    }

    /// <summary>
    /// These two helpers let a caller open and close one update block around several calls that
    /// each open their own nested block.
    /// </summary>
    private void BeginLcUpdateOnUiThread()
    {
        ChartUtils.ExecuteOnUiThread(() =>
        {
            _lc.BeginUpdate();
        });
    }
    private void EndLcUpdateOnUiThread()
    {
        ChartUtils.ExecuteOnUiThread(() =>
        {
            _lc.EndUpdate();
        });
    }
    #endregion

    #region Event Handlers

    /// <summary>
    /// While the thumb is held it grows by the pressed size and moves to the top of the annotation
    /// order, and the line takes its dragged style.
    /// </summary>
    private void MouseDownOnThumb(object sender, MouseEventArgs e)
    {
        ChartUtils.ExecuteOnUiThread(() => {

            _lc.BeginUpdate();
            _thumbAnnotation.SizeScreenCoords.Width = _thumbSizePressed[0];
            _thumbAnnotation.SizeScreenCoords.Height = _thumbSizePressed[1];

            _thumbAnnotation.ChangeOrder(OrderChangeAction.MoveToTop);

            _chartConfigurator.CustomizeChartSliderLineAsDragged(_lineHelper);

            _lc.EndUpdate();
        });
    }

    /// <summary>
    /// Each drag step only moves the drawn parts: the thumb is clamped, the labels and line follow
    /// it, and the text updates. No value reaches the handler until the mouse is released.
    /// </summary>
    private void ThumbDraggedByUser(object sender, MouseEventArgs e)
    {
        BeginLcUpdateOnUiThread();

        UpdateRangeLimitsFromAxisRanges();
        LimitThumbValueByRangeLimitsAndMinMaxFromConfig();

        UpdateValueOnSecondaryUiControls();
        UpdateRailAxisValue();

        UpdateRelativeOffsetOfTitleAndValueAnnotation();
        UpdateTextOnValueAnnotation();

        EndLcUpdateOnUiThread();
    }

    /// <summary>
    /// The thumb returns to its normal size. The line's scaled position is unscaled and assigned to
    /// Value, which writes it to the handler only when it differs from the current value.
    /// </summary>
    private void MouseUpOnThumb(object sender, MouseEventArgs e)
    {
        ChartUtils.ExecuteOnUiThread(() => {
            _lc.BeginUpdate();
            _thumbAnnotation.SizeScreenCoords.Width = _thumbSizeNormal[0];
            _thumbAnnotation.SizeScreenCoords.Height = _thumbSizeNormal[1];

            _chartConfigurator.CustomizeChartSliderLineAsDropped(_lineHelper);

            Value = UnscaleValue(_lineHelper.Value);

            _lc.EndUpdate();
        });
    }

    /// <summary>
    /// For a vertical slider the Y axis is the rail, so only the pinned position moves. For a
    /// horizontal slider it is the value axis, so the limits, bands and label sides are recomputed.
    /// </summary>
    private void PrimaryAxisY_RangeChanged(object sender, EventArgs e)
    {
        BeginLcUpdateOnUiThread();
        if (IsVertical)
        {
            UpdateRailAxisValue();
        }
        else
        {
            UpdateRangeLimits();
            UpdateLowerBandValues();
            UpdateUpperBandValues();
            UpdateRelativeOffsetOfTitleAndValueAnnotation();
        }

        UpdateVisibility();
        EndLcUpdateOnUiThread();
    }

    /// <summary>
    /// The mirror of the Y handler: X is the value axis for a vertical slider and the rail for a
    /// horizontal one.
    /// </summary>
    private void PrimaryAxisX_RangeChanged(object sender, EventArgs e)
    {
        BeginLcUpdateOnUiThread();
        if (IsVertical)
        {
            UpdateRangeLimits();
            UpdateLowerBandValues();
            UpdateUpperBandValues();
            UpdateRelativeOffsetOfTitleAndValueAnnotation();
        }
        else
        {
            UpdateRailAxisValue();
        }

        UpdateVisibility();
        EndLcUpdateOnUiThread();
    }

    /// <summary>
    /// Reversal changes only the horizontal slider's label offsets, whose signs depend on Y
    /// reversal.
    /// </summary>
    private void PrimaryAxisY_ReversedStateChanged(object sender, ReversedStateChanged e)
    {
        if(IsVertical)
            return;

        UpdateRelativeOffsetOfTitleAndValueAnnotation();
    }

    private void ValueHandler_ValueChanged(object sender, ValueChangedEventArgs<T> e)
    {
        SetValueFromHandler();
    }

    private void VisibilityCondition_VisibilityChanged(object sender, VisibilityChangedEventArgs e)
    {
        UpdateVisibility();
    }

    private void InnerOuterBandVisibilityParameter_ValueChanged(object sender, ValueChangedEventArgs<object> e)
    {
        UpdateVisibilityOnBandsFromParameter();
    }

    /// <summary>
    /// A new offset moves the drawn line without changing the raw value, so listeners receive the
    /// new scaled value at once.
    /// </summary>
    private void Config_OffsetChanged(object sender, OffsetChangedEventArgs e)
    {
        SetValueToUiControlsAsync();
        ScaledValueChanged?.Invoke(this, new SliderScaledValueChangedEventArgs(ScaledValue));
    }

    private void Config_FactorChanged(object sender, FactorChangedEventArgs e)
    {
        SetValueToUiControlsAsync();
        ScaledValueChanged?.Invoke(this, new SliderScaledValueChangedEventArgs(ScaledValue));
    }

    /// <summary>
    /// The same handler serves both lists, since any change recomputes both limits.
    /// </summary>
    private void AddEventHandlersToLimitingParameters()
    {
        if(HasUpperLimitParameters)
        {
            foreach(var parameter in _config.UpperLimitParameters)
            {
                parameter.ValueChanged += LimitingParameter_ValueChanged;
            }
        }

        if(HasLowerLimitParameters)
        {
            foreach(var parameter in _config.LowerLimitParameters)
            {
                parameter.ValueChanged += LimitingParameter_ValueChanged;
            }
        }
    }

    private void RemoveEventHandlersFromLimitingParameters()
    {
        if(HasUpperLimitParameters)
        {
            foreach(var parameter in _config.UpperLimitParameters)
            {
                parameter.ValueChanged -= LimitingParameter_ValueChanged;
            }
        }

        if(HasLowerLimitParameters)
        {
            foreach(var parameter in _config.LowerLimitParameters)
            {
                parameter.ValueChanged -= LimitingParameter_ValueChanged;
            }
        }
    }

    private void LimitingParameter_ValueChanged(object sender, ValueChangedEventArgs<object> e)
    {
        UpdateRangeLimits();
    }

    /// <summary>
    /// The tightest upper limit wins. With an axis maximum of 100 and limiting parameters at scaled
    /// 80 and 60, the result is 60.
    /// </summary>
    private double GetUpperLimit()
    {
        if(IsVertical)
        {
            return !HasUpperLimitParameters
                ? _config.AssignedAxisX.Maximum
                : Math.Min(_config.AssignedAxisX.Maximum, _config.UpperLimitParameters.Min(x => x.ScaledValue));
        }

        return !HasUpperLimitParameters
            ? _config.AssignedAxisY.Maximum
            : Math.Min(_config.AssignedAxisY.Maximum, _config.UpperLimitParameters.Min(x => x.ScaledValue));
    }

    /// <summary>
    /// The tightest lower limit wins. With an axis minimum of 0 and limiting parameters at scaled
    /// 10 and 25, the result is 25.
    /// </summary>
    private double GetLowerLimit()
    {
        if(IsVertical)
        {
            return !HasLowerLimitParameters
                ? _config.AssignedAxisX.Minimum
                : Math.Max(_config.AssignedAxisX.Minimum, _config.LowerLimitParameters.Max(x => x.ScaledValue));
        }

        return !HasLowerLimitParameters
            ? _config.AssignedAxisY.Minimum
            : Math.Max(_config.AssignedAxisY.Minimum, _config.LowerLimitParameters.Max(x => x.ScaledValue));
    }
    #endregion

    #region Helper

    /// <summary>
    /// Starts at 7 and drops by 0.6 for each digit after the first, so 1 digit gives 7, 3 digits
    /// give 5.8, and 12 digits give 0.4.
    /// </summary>
    private static double CalculateThresholdGradientForLowerSideAnnotation(int digitsOfRangeValue)
    {

        var lowerThresholdWeight = 7d;
        for (var i = 1; i < digitsOfRangeValue; i++)
        {
            lowerThresholdWeight = lowerThresholdWeight - 0.6D;
        }

        return lowerThresholdWeight;
    }

    /// <summary>
    /// Starts at 1.2 and rises by 0.36 for each digit after the first, so 1 digit gives 1.2 and 3
    /// digits give 1.92.
    /// </summary>
    private static double CalculateThresholdGradientForUpperSideAnnotation(int digitsOfRangeValue)
    {

        var upperThresholdWeight = 1.2d;
        for (var i = 1; i < digitsOfRangeValue; i++)
        {
            upperThresholdWeight = upperThresholdWeight + 0.36D;
        }

        return upperThresholdWeight;
    }
    #endregion
}
