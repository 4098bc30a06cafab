/*
 * Draws two draggable chart sliders that mark a value range, plus background bands. The bands
 * shade either the span between the sliders or the two spans between the sliders and the axis
 * ends. The constructor builds both ChartSlider<T> objects, then three bands on the assigned chart
 * view, then applies the configured visibility, all inside one chart update on the UI thread.
 * After that, each slider's ScaledValueChanged narrows the other slider's range limit and moves
 * the edges of the requested bands, and axis range changes move the outer band ends. An optional
 * visibility condition or a bound long parameter switches which bands show, and Dispose detaches
 * every handler attached by the constructor or by the binding.
 */
using System;
using ElvaRo.WPF.Charting;
using ElvaRo.WPF.Charting.Axes;
using Ralrarex.Visuals.ChartArea.Charts.Axes;
using Ralrarex.Visuals.ChartArea.Charts.Sliders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;
using Ralrarex.Common.SensorPlugin.ValueHandler;
using Ralrarex.Visuals.SensorPlugin.VisibilityConditions;
using Ralrarex.Common.Utils;
using ElvaRo.WPF.Charting.SeriesXY;

namespace Ralrarex.Visuals.ChartArea.Charts.Sliders;

public class ChartRangeSlider<T> : IChartRangeSlider
{
    private readonly ChartConfigurator _chartConfigurator;
    /// <summary>
    /// When false, both UpdateRangeLimit methods return at once, so neither slider restricts the
    /// other whatever the config says.
    /// </summary>
    private readonly bool _selfLimiting;
    private readonly ChartRangeSliderConfig _config;
    private readonly LanneRen _lc;
    private readonly IValueHandler<T> _lowerValueHandler;
    private readonly PrimaryAxisX _primaryAxisX;
    private readonly PrimaryAxisY _primaryAxisY;
    private readonly IValueHandler<T> _upperValueHandler;
    private readonly IVisibilityCondition _visibilityCondition;
    /// <summary>
    /// _innerBand covers the span between the two slider values; _outerBandLower runs from the axis
    /// minimum to the lower slider edge and _outerBandUpper from the upper slider edge to the axis
    /// maximum.
    /// </summary>
    private Band _innerBand;
    private Enum _innerBandIsVisibleState;
    private ILongParameter _innerOuterBandVisibilityParameter;
    /// <summary>
    /// Requested visibility flags; a band's actual Visible can still be false while its flag is
    /// true, because UpdateVisibilityOnBandsFromVisCon hides requested bands whose visibility
    /// condition is not fulfilled.
    /// </summary>
    private bool _isInnerBandVisible;
    private bool _isOuterBandVisible;
    private ChartSlider<T> _lowerSlider;
    private Enum _outerBandIsVisibleState;
    private Band _outerBandLower;
    private Band _outerBandUpper;
    private ChartSlider<T> _upperSlider;

    /// <summary>
    /// Copied from the config in the constructor and read by InitializeChartSliders; reassigning
    /// these fields later does not change the sliders already built.
    /// </summary>
    public INumericParameter ParameterLowerSlider;
    public INumericParameter ParameterUpperSlider;

    public ChartRangeSlider(IValueHandler<T> lowerValueHandler, IValueHandler<T> upperValueHandler,
        PrimaryAxisX primaryAxisX, PrimaryAxisY primaryAxisY, ChartRangeSliderConfig config,
        ChartConfigurator chartConfigurator, bool selfLimiting)
    {
        // Only the chart is checked for null here; every chart call below goes through this
        // reference.
        _lc = config.AssignedChart ?? throw new ArgumentNullException("AssignedChart");
        _lowerValueHandler = lowerValueHandler;
        _upperValueHandler = upperValueHandler;
        _primaryAxisX = primaryAxisX;
        _primaryAxisY = primaryAxisY;
        _chartConfigurator = chartConfigurator;
        _selfLimiting = selfLimiting;
        _config = config;
        _visibilityCondition = _config.VisibilityCondition;

        ParameterLowerSlider = config.ParameterLowerSlider;
        ParameterUpperSlider = config.ParameterUpperSlider;

        // Order matters: the sliders must exist before CustomizeBands, whose visibility setters
        // read slider values, and the bands must exist before they are customized or sized. The
        // axis-side ends of the outer bands are set once here, and then the visibility condition
        // may hide bands that the config asked to show.
        BeginLcUpdateOnUiThread();
        InitializeChartSliders();
        InitializeBands();
        CustomizeBands();
        UpdateBandOutsideFromAxisValues();
        UpdateVisibilityOnBandsFromVisCon();
        EndLcUpdateOnUiThread();

        // Handlers are attached only after every slider and band exists, because each handler
        // touches the bands or the other slider.
        _lowerSlider.ScaledValueChanged += LowerSlider_ScaledValueChanged;
        _upperSlider.ScaledValueChanged += UpperSlider_ScaledValueChanged;
        _primaryAxisX.RangeChanged += PrimaryAxisX_RangeChanged;
        _primaryAxisY.RangeChanged += PrimaryAxisY_RangeChanged;

        if(_visibilityCondition != null)
        {
            _visibilityCondition.VisibilityChanged += VisibilityCondition_VisibilityChanged;
        }
    }

    private bool IsVertical => _config.Orientation == SliderOrientation.Vertical;

    /// <summary>
    /// Subscribers attach directly to the lower slider's own ScaledValueChanged, so they are called
    /// alongside this class's internal handler.
    /// </summary>
    public event EventHandler<SliderScaledValueChangedEventArgs> LowerValueChanged
    {
        add => _lowerSlider.ScaledValueChanged += value;
        remove => _lowerSlider.ScaledValueChanged -= value;
    }

    public event EventHandler<SliderScaledValueChangedEventArgs> UpperValueChanged
    {
        add => _upperSlider.ScaledValueChanged += value;
        remove => _upperSlider.ScaledValueChanged -= value;
    }

    public SliderOrientation Orientation => _config.Orientation;

    public string TitleLowerSlider
    {
        get => _lowerSlider.Title;
        set => _lowerSlider.Title = value;
    }

    public string TitleUpperSlider
    {
        get => _upperSlider.Title;
        set => _upperSlider.Title = value;
    }

    /// <summary>
    /// The getter reads only the lower slider; the setter writes both so the two sliders get the
    /// same unit.
    /// </summary>
    public Unit Unit
    {
        get => _lowerSlider.Unit;
        set
        {
            _lowerSlider.Unit = value;
            _upperSlider.Unit = value;
        }
    }

    public bool IsInnerBandVisible
    {
        get => _isInnerBandVisible;
        // The flag is stored at once, but Band.Visible is set on the UI thread. The edges are
        // refreshed only when the band is shown, because the slider handlers skip a band whose
        // flag is false and its edges may be stale.
        set
        {
            _isInnerBandVisible = value;
            ChartUtils.ExecuteOnUiThread(() =>
            {
                _lc.BeginUpdate();
                _innerBand.Visible = _isInnerBandVisible;
                if(_isInnerBandVisible)
                {
                    UpdateInnerBandFromSliderValues();
                }

                _lc.EndUpdate();
            });
        }
    }

    public bool IsOuterBandVisible
    {
        get => _isOuterBandVisible;
        // Showing the outer bands refreshes both ends of each band, from the axis bounds and from
        // the current slider values.
        set
        {
            _isOuterBandVisible = value;
            ChartUtils.ExecuteOnUiThread(() =>
            {
                _lc.BeginUpdate();
                _outerBandLower.Visible = _isOuterBandVisible;
                _outerBandUpper.Visible = _isOuterBandVisible;
                if(_isOuterBandVisible)
                {
                    UpdateBandOutsideFromAxisValues();
                    UpdateBandOutsideFromSliderValues();
                }

                _lc.EndUpdate();
            });
        }
    }

    public double LowerValue
    {
        get => _lowerSlider.Value;
        set => _lowerSlider.Value = value;
    }

    public double UpperValue
    {
        get => _upperSlider.Value;
        set => _upperSlider.Value = value;
    }

    /// <summary>
    /// Undoes every subscription made in the constructor and in
    /// BindInnerOuterBandVisibilityToParameter, so the sliders, axes, condition and parameter keep
    /// no reference to this object. It then passes the chart view's band collection to
    /// DisposeAllAndClear before disposing both sliders.
    /// </summary>
    public void Dispose()
    {
        _lowerSlider.ScaledValueChanged -= LowerSlider_ScaledValueChanged;
        _upperSlider.ScaledValueChanged -= UpperSlider_ScaledValueChanged;
        _primaryAxisX.RangeChanged -= PrimaryAxisX_RangeChanged;
        _primaryAxisY.RangeChanged -= PrimaryAxisY_RangeChanged;

        if(_visibilityCondition != null)
        {
            _visibilityCondition.VisibilityChanged -= VisibilityCondition_VisibilityChanged;
        }

        if(_innerOuterBandVisibilityParameter != null)
        {
            _innerOuterBandVisibilityParameter.ValueChanged -= InnerOuterBandVisibilityParameter_ValueChanged;
        }

        ChartUtils.DisposeAllAndClear(_lc.ViewXY.Bands);

        _lowerSlider.Dispose();
        _upperSlider.Dispose();
    }

    /// <summary>
    ///     The background band will be visible & the state is active if the value of the property
    ///     is inside a user chosen interval
    /// </summary>
    public void BindInnerOuterBandVisibilityToParameter(ILongParameter parameter, Enum innerBandIsVisibleState,
        Enum outerBandIsVisibleState)
    {
        // Detaching the previous parameter first means a rebind never leaves two parameters
        // driving the bands.
        if(_innerOuterBandVisibilityParameter != null)
        {
            _innerOuterBandVisibilityParameter.ValueChanged -= InnerOuterBandVisibilityParameter_ValueChanged;
        }

        _innerOuterBandVisibilityParameter = parameter;
        _innerBandIsVisibleState = innerBandIsVisibleState;
        _outerBandIsVisibleState = outerBandIsVisibleState;
        // The current parameter state is applied before subscribing, so the bands match the
        // parameter right away rather than on its next change.
        UpdateVisibilityOnBandsFromToggleParameter();
        _innerOuterBandVisibilityParameter.ValueChanged += InnerOuterBandVisibilityParameter_ValueChanged;
    }

    /// <summary>
    ///     The background band will be visible based on the current state of the parameter
    /// </summary>
    /// <remarks>
    ///     You have to call BindInnerOuterBandVisibilityToParameter first before calling this function
    /// </remarks>
    public void UpdateVisibilityOnBandsFromToggleParameter()
    {
        // Returns silently until a parameter has been bound.
        if(_innerOuterBandVisibilityParameter == null)
        {
            return;
        }

        BeginLcUpdateOnUiThread();

        // The inner state is tested first, so if both states are active only the inner band is
        // shown; with neither active, both bands are hidden.
        if(_innerOuterBandVisibilityParameter.IsStateActive(_innerBandIsVisibleState))
        {
            IsInnerBandVisible = true;
            IsOuterBandVisible = false;
        }
        else if(_innerOuterBandVisibilityParameter.IsStateActive(_outerBandIsVisibleState))
        {
            IsInnerBandVisible = false;
            IsOuterBandVisible = true;
        }
        else
        {
            IsInnerBandVisible = false;
            IsOuterBandVisible = false;
        }

        // The setters above may have made bands visible; re-applying the visibility condition
        // hides them again when it is not fulfilled.
        UpdateVisibilityOnBandsFromVisCon();

        EndLcUpdateOnUiThread();
    }

    private void UpdateVisibilityOnBandsFromVisCon()
    {
        // With no visibility condition, the bands count as allowed to show.
        var visConFullFilled = true;
        if(_visibilityCondition != null)
        {
            visConFullFilled = _visibilityCondition.IsFulfilled;
        }

        ChartUtils.ExecuteOnUiThread(() =>
        {
            _lc.BeginUpdate();

            // Only bands whose requested flag is true are touched, so a band with a false flag
            // stays hidden even when the condition is fulfilled.
            if(IsInnerBandVisible)
            {
                _innerBand.Visible = visConFullFilled;
            }

            if(IsOuterBandVisible)
            {
                _outerBandLower.Visible = visConFullFilled;
                _outerBandUpper.Visible = visConFullFilled;
            }

            // Slider range limits are recomputed only while the condition holds.
            if(visConFullFilled)
            {
                UpdateRangeLimitOfLowerSlider();
                UpdateRangeLimitOfUpperSlider();
            }

            _lc.EndUpdate();
        });
    }

    private void InitializeChartSliders()
    {
        // Each slider gets its own config built from the shared settings, then its own parameter,
        // title and title placement.
        var lowerSliderConfig = CreateSliderConfig();
        lowerSliderConfig.Parameter = ParameterLowerSlider;
        lowerSliderConfig.Title = _config.TitleLowerSlider;
        lowerSliderConfig.TitleHorizontalLocation = _config.LowerSliderTitleHorizontalLocation;
        lowerSliderConfig.TitleVerticalLocation = _config.LowerSliderTitleVerticalLocation;

        var upperSliderConfig = CreateSliderConfig();
        upperSliderConfig.Parameter = ParameterUpperSlider;
        upperSliderConfig.Title = _config.TitleUpperSlider;
        upperSliderConfig.TitleHorizontalLocation = _config.UpperSliderTitleHorizontalLocation;
        upperSliderConfig.TitleVerticalLocation = _config.UpperSliderTitleVerticalLocation;

        BeginLcUpdateOnUiThread();
        // Each slider receives, as a callback, the method that recomputes its own range limit.
        _lowerSlider = new ChartSlider<T>(_lowerValueHandler, _primaryAxisX,
            _primaryAxisY, lowerSliderConfig, _chartConfigurator, UpdateRangeLimitOfLowerSlider);

        _upperSlider = new ChartSlider<T>(_upperValueHandler, _primaryAxisX,
            _primaryAxisY, upperSliderConfig, _chartConfigurator, UpdateRangeLimitOfUpperSlider);

        EndLcUpdateOnUiThread();
    }

    private void InitializeBands()
    {
        ChartUtils.ExecuteOnUiThread(() =>
        {
            _lc.BeginUpdate();

            // All three bands use the same assigned axes and go into the chart view's band
            // collection, which Dispose later clears.
            _innerBand = new Band(_lc.ViewXY, _config.AssignedAxisX, _config.AssignedAxisY);
            _outerBandLower = new Band(_lc.ViewXY, _config.AssignedAxisX, _config.AssignedAxisY);
            _outerBandUpper = new Band(_lc.ViewXY, _config.AssignedAxisX, _config.AssignedAxisY);
            _lc.ViewXY.Bands.Add(_innerBand);
            _lc.ViewXY.Bands.Add(_outerBandLower);
            _lc.ViewXY.Bands.Add(_outerBandUpper);

            _lc.EndUpdate();
        });
    }

    private void CustomizeBands()
    {
        BeginLcUpdateOnUiThread();

        _chartConfigurator.CustomizeAsBackgroundBand(_innerBand, _config.Orientation);
        _chartConfigurator.CustomizeAsBackgroundBand(_outerBandLower, _config.Orientation);
        _chartConfigurator.CustomizeAsBackgroundBand(_outerBandUpper, _config.Orientation);

        // Besides setting Visible, these setters set the edges of any shown band from the slider
        // values, which is why the sliders are created first.
        IsInnerBandVisible = _config.IsBackgroundInsideFilled;
        IsOuterBandVisible = _config.IsBackgroundOutsideFilled;

        EndLcUpdateOnUiThread();
    }

    private ChartSliderConfig CreateSliderConfig()
    {
        return new ChartSliderConfig
        {
            Orientation = _config.Orientation,
            Color = _config.Color,
            AssignedChart = _lc,
            AssignedAxisX = _config.AssignedAxisX,
            AssignedAxisY = _config.AssignedAxisY,
            KeepSliderInChartRange = _config.KeepSliderInChartRange,
            VisibilityCondition = _config.VisibilityCondition,
            IsReadOnly = _config.IsReadOnly,
            AssignedScrollingAxisX = _config.AssignedScrollingAxisX,
            MinRange = _config.MinRange,
            MaxRange = _config.MaxRange
        };
    }

    private void UpdateBandOutsideFromAxisValues()
    {
        double valueBeginBandLower;
        double valueEndBandUpper;
        // A vertical slider marks an X value, so the outer bands span the assigned X axis; a
        // horizontal slider marks a Y value and uses the Y axis. Only the axis-side ends are set
        // here, with values read before the UI dispatch.
        if(IsVertical)
        {
            valueBeginBandLower = _config.AssignedAxisX.Minimum; // ValueBegin
            valueEndBandUpper = _config.AssignedAxisX.Maximum; // ValueEnd
        }
        else
        {
            valueBeginBandLower = _config.AssignedAxisY.Minimum;
            valueEndBandUpper = _config.AssignedAxisY.Maximum;
        }

        ChartUtils.ExecuteOnUiThread(() =>
        {
            _lc.BeginUpdate();
            _outerBandLower.ValueBegin = valueBeginBandLower;
            _outerBandUpper.ValueEnd = valueEndBandUpper;
            _lc.EndUpdate();
        });
    }

    private void UpdateBandOutsideFromSliderValues()
    {
        // Taking the min and max keeps the outer bands correct even when the sliders cross.
        // Example: lower at 70 and upper at 30 on an axis of 0..100 give a lower band of 0..30 and
        // an upper band of 70..100.
        var lowestValueOfSlider =
            _upperSlider.ScaledValue < _lowerSlider.ScaledValue ? _upperSlider.ScaledValue : _lowerSlider.ScaledValue;
        var highestValueOfSlider =
            _upperSlider.ScaledValue > _lowerSlider.ScaledValue ? _upperSlider.ScaledValue : _lowerSlider.ScaledValue;

        ChartUtils.ExecuteOnUiThread(() =>
        {
            _lc.BeginUpdate();
            _outerBandLower.ValueEnd = lowestValueOfSlider;
            _outerBandUpper.ValueBegin = highestValueOfSlider;
            _lc.EndUpdate();
        });
    }

    private void UpdateInnerBandFromSliderValues()
    {
        ChartUtils.ExecuteOnUiThread(() =>
        {
            _lc.BeginUpdate();
            // Unlike the outer bands, the slider values are not sorted here: the band begins at
            // the upper slider's value and ends at the lower slider's.
            _innerBand.ValueBegin = _upperSlider.ScaledValue;
            _innerBand.ValueEnd = _lowerSlider.ScaledValue;
            _lc.EndUpdate();
        });
    }

    private void UpdateRangeLimitOfLowerSlider()
    {
        // Nothing is limited when the config disables it, when self-limiting is off, or while the
        // lower slider field is still unassigned.
        if(!_config.IsLimitationByOtherSliderEnabled || _lowerSlider == null || !_selfLimiting)
        {
            return;
        }

        // The lower slider may not pass the upper slider or the axis maximum. Example: on an axis
        // of 0..100 with the upper slider at 70, the limits are 0..70; with the upper slider at
        // 120, they become 0..100.
        if(IsVertical)
        {
            var axisX = _config.AssignedAxisX;
            _lowerSlider.UpperRangeLimit = axisX.Maximum < _upperSlider.ScaledValue
               ? axisX.Maximum
               : _upperSlider.ScaledValue;
            _lowerSlider.LowerRangeLimit = axisX.Minimum;
        }
        else
        {
            var axisY = _config.AssignedAxisY;
            _lowerSlider.UpperRangeLimit = axisY.Maximum < _upperSlider.ScaledValue
               ? axisY.Maximum
               : _upperSlider.ScaledValue;
            _lowerSlider.LowerRangeLimit = axisY.Minimum;
        }
    }

    private void UpdateRangeLimitOfUpperSlider()
    {
        if(!_config.IsLimitationByOtherSliderEnabled || _upperSlider == null || !_selfLimiting)
        {
            return;
        }

        // This mirrors the lower slider's rule. On an axis of 0..100 with the lower slider at 30,
        // the upper slider is limited to 30..100; with the lower slider at -10, the limits are
        // 0..100.
        if(IsVertical)
        {
            var axisX = _config.AssignedAxisX;
            _upperSlider.UpperRangeLimit = axisX.Maximum;
            _upperSlider.LowerRangeLimit = axisX.Minimum > _lowerSlider.ScaledValue
               ? axisX.Minimum
               : _lowerSlider.ScaledValue;
        }
        else
        {
            var axisY = _config.AssignedAxisY;
            _upperSlider.UpperRangeLimit = axisY.Maximum;
            _upperSlider.LowerRangeLimit = axisY.Minimum > _lowerSlider.ScaledValue
               ? axisY.Minimum
               : _lowerSlider.ScaledValue;
        }
    }

    /// <summary>
    ///     You have to call all Lc functions inside a BeginLcUpdateOnUiThread and an EndLcUpdateOnUiThread
    /// </summary>
    private void BeginLcUpdateOnUiThread()
    {
        // Used as a bracket around whole sequences; each update method also opens its own
        // BeginUpdate/EndUpdate pair inside it.
        ChartUtils.ExecuteOnUiThread(() => { _lc.BeginUpdate(); });
    }

    private void EndLcUpdateOnUiThread()
    {
        ChartUtils.ExecuteOnUiThread(() => { _lc.EndUpdate(); });
    }

    private void LowerSlider_ScaledValueChanged(object sender, SliderScaledValueChangedEventArgs e)
    {
        // Moving the lower slider changes the upper slider's floor, and band edges are refreshed
        // only for bands whose flag is true.
        UpdateRangeLimitOfUpperSlider();
        if(IsInnerBandVisible)
        {
            UpdateInnerBandFromSliderValues();
        }

        if(IsOuterBandVisible)
        {
            UpdateBandOutsideFromSliderValues();
        }
    }

    private void UpperSlider_ScaledValueChanged(object sender, SliderScaledValueChangedEventArgs e)
    {
        // Moving the upper slider changes the lower slider's ceiling.
        UpdateRangeLimitOfLowerSlider();
        if(IsInnerBandVisible)
        {
            UpdateInnerBandFromSliderValues();
        }

        if(IsOuterBandVisible)
        {
            UpdateBandOutsideFromSliderValues();
        }
    }

    private void PrimaryAxisY_RangeChanged(object sender, EventArgs e)
    {
        // Update the range of the band outside, when the user has changed the
        // primary axis Y range and the slider is in horizontal orientation
        if(!IsVertical)
        {
            UpdateBandOutsideFromAxisValues();
        }
    }

    private void PrimaryAxisX_RangeChanged(object sender, EventArgs e)
    {
        // Update the range of the band outside, when the user has changed the
        // primary axis X range and the slider is in vertical orientation
        if(IsVertical)
        {
            UpdateBandOutsideFromAxisValues();
        }
    }

    private void VisibilityCondition_VisibilityChanged(object sender, VisibilityChangedEventArgs e)
    {
        UpdateVisibilityOnBandsFromVisCon();
    }

    private void InnerOuterBandVisibilityParameter_ValueChanged(object sender,
        ValueChangedEventArgs<object> e)
    {
        // Any change of the bound parameter re-evaluates both band states from scratch.
        UpdateVisibilityOnBandsFromToggleParameter();
    }
}
