using System;
using System.Collections.Generic;
using System.Linq;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Events;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;
using Ralrarex.Common.Utils;
using Caliburn.Micro;
using ElvaRo.WPF.Charting;
using ElvaRo.WPF.Charting.Annotations;
using ElvaRo.WPF.Charting.Axes;
using System.Windows.Input;
using System.Windows;

namespace Ralrarex.Visuals.ChartArea.Charts.Axes;

/// <summary>
/// Wraps one chart axis. The active range comes from user limits first and otherwise from code
/// limits, which may be replaced by bound device parameters and shifted by a bound offset.
/// </summary>
public class PrimaryAxis : Common.ViewModels.ItemBindableBase.ItemBindableBase, IPrimaryAxis, IDisposable
{
    /// <summary>
    ///     The number format used to display axis values differs, if one of the two threshold values
    ///     (-Threshold, +Threshold) is reached. This allows visualization of smaller values in non-scientific notation.
    /// </summary>
    public static readonly int ThresholdForSiPrefixNumberFormat = 100000;

    private readonly AxisXYBase _axisXy;

    private readonly ChartConfigurator _chartConfigurator;

    private readonly LanneRen _lc;

    private bool _autoScaleIsActive;

    private double _configuredMaximumByCode;

    private double? _configuredMaximumByUser = null;

    private double _configuredMinimumByCode;

    private double? _configuredMinimumByUser = null;

    /// <summary>
    /// Code range as last passed in, before parameter values and offset were applied; kept so the
    /// range can be rebuilt whenever a bound parameter changes.
    /// </summary>
    private double _confMaxByCodeWithoutParameterMod;

    private double _confMinByCodeWithoutParameterMod;

    private IEnumerable<double> _customizedMajorTicks;

    private bool _growOnlyScaleIsActive;

    private BoundParameterWithScaleFactor _maxRangeParameter;

    private BoundParameterWithScaleFactor _minRangeParameter;

    private BoundParameterWithScaleFactor _offsetParameter;

    private ScaleTypeDescriptor _selectedScaleTypeDescriptor;

    private AnnotationXY _tooltipAnnotation;

    /// <summary>
    ///     Constructor of class
    /// </summary>
    /// <param name="lc">Reference to LC instance.</param>
    /// <param name="axisXy">Reference to Axis instance created by visualization framework.</param>
    /// <param name="config">Reference to interface with all parameters used for creation of a chart axis.</param>
    /// <param name="chartConfigurator">
    ///     Reference to interface with all methods used to customize chart appearance, style, tick
    ///     position and more.
    /// </param>
    public PrimaryAxis(LanneRen lc, AxisXYBase axisXy, IChartAxisConfig config, ChartConfigurator chartConfigurator)
    {
        Config = config;
        _lc = lc;
        _axisXy = axisXy;
        _chartConfigurator = chartConfigurator;
        // Code range is taken from the config before the tick setup, so manual ticks are computed
        // on the axis as it stands now.
        ConfiguredMinimumByCode = Config.MinRangeByCode;
        ConfiguredMaximumByCode = Config.MaxRangeByCode;

        _confMinByCodeWithoutParameterMod = Config.MinRangeByCode;
        _confMaxByCodeWithoutParameterMod = Config.MaxRangeByCode;

        ConfiguredMinimumByUser = Config.MinRangeByUser;
        ConfiguredMaximumByUser = Config.MaxRangeByUser;

        if (ManualAxisTickConfig == null)
        {
            ApplyAutomaticAxisTickCustomization();
        }
        else
        {
            ApplyManualAxisTickCustomization();
        }

        // Selecting the descriptor applies the scale type and number format. If no descriptor
        // matches, it is null and nothing is applied.
        SelectedScaleTypeDescriptor = Config.GetInitialSelectedScaleTypeDescriptor();

        // Every value label of the axis is now formatted by ToNumberString; this is unsubscribed
        // again in Dispose.
        _axisXy.FormatValueLabel += AxisXy_FormatLabelUsingToNumberString;

        Reversed = Config.IsReversed;
        // Set last so that turning on auto scale can switch manual ticks back to automatic ones
        // after they were set up.
        AutoScaleIsActive = Config.IsAutoScaled;
    }

    /// <summary>
    ///     Indicates if the min/max range of this axis has changed.
    /// </summary>
    private bool AxisYRangeWasModifiedByUser => ConfiguredMinimumByUser.HasValue && ConfiguredMaximumByUser.HasValue;


    /// <summary>
    ///     Indicates, if this axis' offset value is bound to a parameter.
    /// </summary>
    private bool OffsetIsBoundToParameter => _offsetParameter != null;

    /// <summary>
    ///     Indicates, if this axis' minimum range value is bound to a parameter.
    /// </summary>
    private bool MinRangeIsBoundToParameter => _minRangeParameter != null;

    /// <summary>
    ///     Indicates, if this axis' maximum range value is bound to a parameter.
    /// </summary>
    private bool MaxRangeIsBoundToParameter => _maxRangeParameter != null;

    /// <summary>
    ///     Occurs when reversed state has changed.
    /// </summary>
    public event EventHandler<ReversedStateChanged> ReversedStateChanged;

    /// <summary>
    ///     Occurs when ticks are customized manually.
    /// </summary>
    public event EventHandler CustomizedMajorTicksChanged;

    /// <summary>
    ///     Occurs when unit changed
    /// </summary>
    public event EventHandler<UnitChangedEventArgs> UnitChanged;

    public IChartAxisConfig Config { get; }

    public NumberFormat NumberFormat { get; private set; }

    public ScaleType ScaleType { get; private set; }

    public bool TicksAreCustomizedManually { get; private set; }

    /// <summary>
    ///     Gets the current minimum value of the axis scale.
    /// </summary>
    public double ActualMinimum => _axisXy.Minimum;

    /// <summary>
    ///     Gets the current maximum value of the axis scale.
    /// </summary>
    public double ActualMaximum => _axisXy.Maximum;

    /// <summary>
    ///     Gets the currently configured maximum value of the axis scale.
    /// </summary>
    public double ActiveConfiguredMaximum => ConfiguredMaximumByUser ?? ConfiguredMaximumByCode;

    /// <summary>
    ///     Gets the currently configured minimum value of the axis scale.
    /// </summary>
    public double ActiveConfiguredMinimum => ConfiguredMinimumByUser ?? ConfiguredMinimumByCode;

    /// <summary>
    ///     Gets or sets the configured maximum range of the axis scale by code.
    /// </summary>
    public double ConfiguredMaximumByCode
    {
        get => _configuredMaximumByCode;

        set
        {
            // Changes within one thousandth are ignored, so small float noise from parameter
            // values raises no property change.
            if (_configuredMaximumByCode.EqualsToOneThousandth(value))
            {
                return;
            }

            if (Set(ref _configuredMaximumByCode, value))
            {
                NotifyOfPropertyChange(nameof(ActiveConfiguredMaximum));
            }
        }
    }

    /// <summary>
    ///     Gets or sets the configured minimum range of the axis scale by code.
    /// </summary>
    public double ConfiguredMinimumByCode
    {
        get => _configuredMinimumByCode;

        set
        {
            if (_configuredMinimumByCode.EqualsToOneThousandth(value))
            {
                return;
            }

            if (Set(ref _configuredMinimumByCode, value))
            {
                NotifyOfPropertyChange(nameof(ActiveConfiguredMinimum));
            }
        }
    }

    /// <summary>
    ///     Gets or sets the configured maximum range of the axis scale by user.
    /// </summary>
    public double? ConfiguredMaximumByUser
    {
        get => _configuredMaximumByUser;
        private set
        {
            if (Set(ref _configuredMaximumByUser, value))
            {
                NotifyOfPropertyChange(nameof(ActiveConfiguredMaximum));
            }
        }
    }

    /// <summary>
    ///     Gets or sets the configured minimum range of the axis scale by user.
    /// </summary>
    public double? ConfiguredMinimumByUser
    {
        get => _configuredMinimumByUser;
        private set
        {
            if (Set(ref _configuredMinimumByUser, value))
            {
                NotifyOfPropertyChange(nameof(ActiveConfiguredMinimum));
            }
        }
    }

    /// <summary>
    ///     Gets the customized major ticks.
    /// </summary>
    public IEnumerable<double> CustomizedMajorTicks
    {
        get => _customizedMajorTicks;

        private set
        {
            _customizedMajorTicks = value;

            CustomizedMajorTicksChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    ///     Gets or sets, if axis scale is reversed.
    /// </summary>
    public bool Reversed
    {
        get => _axisXy.Reversed;

        set
        {
            if (_axisXy.Reversed == value)
            {
                return;
            }

            _axisXy.Reversed = value;
            ReversedStateChanged?.Invoke(this, new ReversedStateChanged(value));
        }
    }

    /// <summary>
    ///     Gets the active auto-scale setting.
    /// </summary>
    public bool AutoScaleIsActive
    {
        get => _autoScaleIsActive;

        set
        {
            // The value is stored even when it is unchanged; manual ticks are dropped for
            // automatic ones while auto scale is on, but TicksAreCustomizedManually stays true.
            _autoScaleIsActive = value;
            if (_autoScaleIsActive && TicksAreCustomizedManually)
            {
                CustomizeTicksTemporaryAutomatically();
            }
        }
    }

    /// <summary>
    ///     Gets or sets the unit of the axis.
    /// </summary>
    public Unit Unit
    {
        get => Config.Unit;

        set
        {
            if (Config.Unit == value)
            {
                return;
            }

            Config.Unit = value;
            UnitChanged?.Invoke(this, new UnitChangedEventArgs(value));
        }
    }

    /// <summary>
    ///     Gets or sets the main number format. If specified, this number format is used from now on.
    /// </summary>
    public NumberFormat MainNumberFormat
    {
        get => Config.MainNumberFormat;
        set
        {
            Config.MainNumberFormat = value;
            // Applies the format at once; a later scale type or range change applies it again
            // unless it is Auto.
            SetNumberFormat(Config.MainNumberFormat);
        }
    }

    /// <summary>
    ///     Gets or sets option which is set as a Scale Type of axis.
    /// </summary>
    public ScaleTypeDescriptor SelectedScaleTypeDescriptor
    {
        get => _selectedScaleTypeDescriptor;

        set
        {
            _selectedScaleTypeDescriptor = value;
            if (_selectedScaleTypeDescriptor != null)
            {
                ProcessSelectedScaleTypeDescriptor();
            }
        }
    }

    public IAxisTickConfig ManualAxisTickConfig
    {
        get => Config.ManualAxisTickConfig;
        set => Config.ManualAxisTickConfig = value;
    }

    public bool GrowOnlyScaleIsActive
    {
        get => _growOnlyScaleIsActive;
        set
        {
            _growOnlyScaleIsActive = value;

            if (_growOnlyScaleIsActive && TicksAreCustomizedManually)
            {
                CustomizeTicksTemporaryAutomatically();
            }
        }
    }

    /// <summary>
    ///     Binds the axis to a parameter so that the offset is automatically applied to the axis minimum and maximum.
    /// </summary>
    /// <param name="parameter">The parameter, which should be bound to this axis.</param>
    /// <param name="scaleFactor">
    ///     The scale factor is applied to the parameters value and set as the offset. Usually needed, if
    ///     the axis' scale and the parameter's scale are not equal.
    ///     (The scale factor is performed before setting the offset value.)
    /// </param>
    public void BindOffsetToParameter(IDeviceParameter parameter, float scaleFactor)
    {
        if (parameter == null)
        {
            throw new ArgumentNullException(nameof(parameter));
        }

        // The parameter is refreshed before the binding reads its value, so the first offset comes
        // from the device's current value.
        parameter.UpdateIfDynamicOrNotInSync();
        _offsetParameter = new BoundParameterWithScaleFactor(parameter, scaleFactor);
        _offsetParameter.ValueChanged += OffsetParameter_ValueChanged;
        // Rebuilds the code range from the stored values without modification, so an earlier
        // offset is not subtracted twice.
        ResetToRangeByCode();
    }

    /// <summary>
    ///     Binds the axis to parameters so that their values are automatically applied as the axis minimum and maximum.
    /// </summary>
    /// <param name="minRangeParameter">The parameter, which represents this axis' minimum value.</param>
    /// <param name="maxRangeParameter">The parameter, which represents this axis' maximum value.</param>
    /// <param name="scaleFactor">
    ///     The scale factor is applied to the parameters value and set as the offset. Usually needed, if
    ///     the axis' scale and the parameter's scale are not equal.
    ///     (The scale factor is performed before setting the the range (min and max) values.)
    /// </param>
    public void BindRangeToParameters(IDeviceParameter minRangeParameter, IDeviceParameter maxRangeParameter, float scaleFactor)
    {
        if (minRangeParameter == null || maxRangeParameter == null)
        {
            throw new ArgumentNullException($"{nameof(minRangeParameter)} || {nameof(maxRangeParameter)}");
        }

        minRangeParameter.UpdateIfDynamicOrNotInSync();
        maxRangeParameter.UpdateIfDynamicOrNotInSync();
        _minRangeParameter = new BoundParameterWithScaleFactor(minRangeParameter, scaleFactor);
        _maxRangeParameter = new BoundParameterWithScaleFactor(maxRangeParameter, scaleFactor);

        // The range is rebuilt before the change handlers are added, so this first reset runs once
        // and not through the handlers.
        ResetToRangeByCode();

        _minRangeParameter.ValueChanged += MinRangeParameter_ValueChanged;
        _maxRangeParameter.ValueChanged += MaxRangeParameter_ValueChanged;
    }

    /// <summary>
    ///     Disposes all used ressources.
    /// </summary>
    public void Dispose()
    {
        if (_minRangeParameter != null)
        {
            // The binding is disposed before the handler is removed; both happen, so the order is
            // not needed for cleanup.
            _minRangeParameter.Dispose();
            _minRangeParameter.ValueChanged -= MinRangeParameter_ValueChanged;
        }

        if (_maxRangeParameter != null)
        {
            _maxRangeParameter.Dispose();
            _maxRangeParameter.ValueChanged -= MaxRangeParameter_ValueChanged;
        }

        if (_offsetParameter != null)
        {
            _offsetParameter.Dispose();
            _offsetParameter.ValueChanged -= OffsetParameter_ValueChanged;
        }

        if (_tooltipAnnotation != null)
        {
            RemoveTooltip();
        }

        _axisXy.FormatValueLabel -= AxisXy_FormatLabelUsingToNumberString;
        // The axis object is disposed here too, so this class owns it after construction.
        _axisXy.Dispose();
    }

    /// <summary>
    ///     Applies the automatic axis tick customization.
    /// </summary>
    public void ApplyAutomaticAxisTickCustomization()
    {
        TicksAreCustomizedManually = false;
        _chartConfigurator.CustomizeTicksAutomatically(_axisXy);
    }

    /// <summary>
    ///     Applies the manual axis tick customization.
    /// </summary>
    /// <exception cref="ArgumentOutOfRangeException"></exception>
    public void ApplyManualAxisTickCustomization()
    {
        if (ManualAxisTickConfig == null)
        {
            throw new NullReferenceException(nameof(ManualAxisTickConfig));
        }

        TicksAreCustomizedManually = true;

        var tickLength = ManualAxisTickConfig.TickLength;
        var showGrid = ManualAxisTickConfig.ShowGrid;
        // Positions use the current axis range, so they have to be computed again after every
        // range change.
        CustomizedMajorTicks = ManualAxisTickConfig.GetTickPositions(_axisXy.Minimum, _axisXy.Maximum);
        switch (ManualAxisTickConfig)
        {
            case EquidistantAxisTickConfig _:
                _chartConfigurator.CustomizeEquidistantAxisTicksManually(_axisXy, CustomizedMajorTicks, tickLength, NumberFormat, showGrid);
                break;
            case NonEquidistantAxisTickConfig _:
                _chartConfigurator.CustomizeNonEquidistantAxisTicksManually(_axisXy, CustomizedMajorTicks, tickLength, NumberFormat, showGrid);
                break;
            default:
                throw new ArgumentOutOfRangeException(nameof(ManualAxisTickConfig));
        }
    }

    /// <summary>
    ///     Gets the major ticks.
    /// </summary>
    /// <returns>An array of axis tick values.</returns>
    public double[] GetMajorTicks() => TicksAreCustomizedManually ? CustomizedMajorTicks.ToArray() : _axisXy.GetMajorTicks();

    /// <summary>
    ///     Sets the range by user.
    /// </summary>
    /// <param name="minRange">The minimum value.</param>
    /// <param name="maxRange">The maximum value.</param>
    public void SetRangeByUser(double? minRange, double? maxRange)
    {
        ConfiguredMinimumByUser = minRange;
        ConfiguredMaximumByUser = maxRange;
        // Both limits are needed to apply a user range; clearing either one falls back to the code
        // range.
        if (minRange.HasValue && maxRange.HasValue)
            SetRangeInternal(minRange.Value, maxRange.Value);
        else
            ResetToRangeByCode();
    }

    /// <summary>
    ///     Sets the range by code.
    ///     The minimum and maximum values are set absolutely without considering parameter modification (offset values or
    ///     minimum and maximum range)
    /// </summary>
    /// <param name="minRange">The minimum value.</param>
    /// <param name="maxRange">The maximum value.</param>
    public void SetRangeByCode(double minRange, double maxRange)
    {
        _confMinByCodeWithoutParameterMod = minRange;
        _confMaxByCodeWithoutParameterMod = maxRange;

        // Bound parameters replace the given limits, and the offset is subtracted afterwards.
        // Example: max parameter 50 and offset 10 give a maximum of 40.
        if (MinRangeIsBoundToParameter)
        {
            minRange = _minRangeParameter.Value;
        }

        if (MaxRangeIsBoundToParameter)
        {
            maxRange = _maxRangeParameter.Value;
        }

        if (OffsetIsBoundToParameter)
        {
            minRange -= _offsetParameter.Value;
            maxRange -= _offsetParameter.Value;
        }

        ConfiguredMinimumByCode = minRange;
        ConfiguredMaximumByCode = maxRange;
        // The new code range is stored in any case but only applied when no user range and no auto
        // scale is in control.
        if (!AxisYRangeWasModifiedByUser && !AutoScaleIsActive)
        {
            SetRangeInternal(ConfiguredMinimumByCode, ConfiguredMaximumByCode);
        }
    }

    /// <summary>
    ///     Sets the range in autoscale mode
    /// </summary>
    /// <param name="minRange">Minimum value</param>
    /// <param name="maxRange">Maximum value</param>
    public void SetRangeByAutoScale(double minRange, double maxRange)
    {
        SetRangeInternal(minRange, maxRange);
    }

    /// <summary>
    ///     Resets the current range of the axis regarding autoscale and/or grow only setting.
    /// </summary>
    public void ResetRange()
    {
        // With auto scale or grow only active the range stays where it is.
        if (!AutoScaleIsActive && !GrowOnlyScaleIsActive)
        {
            SetRangeInternal(ActiveConfiguredMinimum, ActiveConfiguredMaximum);
        }
    }

    /// <summary>
    ///     Updates the ticks manually only if they are manually customized.
    /// </summary>
    protected void UpdateManuallyCustomizedTicks()
    {
        if (TicksAreCustomizedManually)
        {
            ApplyManualAxisTickCustomization();
        }
    }

    private void ResetToRangeByCode()
    {
        SetRangeByCode(_confMinByCodeWithoutParameterMod, _confMaxByCodeWithoutParameterMod);
    }

    private void SetRangeInternal(double minRange, double maxRange)
    {
        // Skips redraw and tick work when both ends are within one thousandth of the current
        // range.
        if (minRange.EqualsToOneThousandth(ActualMinimum) && maxRange.EqualsToOneThousandth(ActualMaximum))
        {
            return;
        }

        ChartUtils.ExecuteOnUiThread(() =>
        {
            _lc.BeginUpdate();

            //check if the new minimum is still greater than the current greatest maximum. If yes, set maximum first otherwise set new minimum first.
            if (minRange > _axisXy.Maximum)
            {
                _axisXy.Maximum = maxRange;
                _axisXy.Minimum = minRange;
            }
            else
            {
                _axisXy.Minimum = minRange;
                _axisXy.Maximum = maxRange;
            }

            // The number format depends on the new range compared with the threshold, so it is
            // chosen again here before the ticks are rebuilt.
            if (_selectedScaleTypeDescriptor != null)
            {
                ProcessSelectedScaleTypeDescriptor();
            }
            UpdateManuallyCustomizedTicks();
            _lc.EndUpdate();
        });
    }

    private void SetNumberFormat(NumberFormat numberFormat)
    {
        NumberFormat = numberFormat;
        _chartConfigurator.SetNumberFormat(_axisXy, numberFormat);

        //Show tooltip, with notice that a number format with SI prefix has been applied.
        string numberFormatTooltip = numberFormat.GetTooltip();
        // A null tooltip means the format needs no hint, so any earlier hint is removed.
        if (numberFormatTooltip != null)
        {
            SetTooltip(numberFormatTooltip);
        }
        else
        {
            RemoveTooltip();
        }
    }

    private void SetScaleType(ScaleType scaleType)
    {
        ScaleType = scaleType;
        _chartConfigurator.SetScaleType(_axisXy, scaleType);
    }

    private void CustomizeTicksTemporaryAutomatically()
    {
        _chartConfigurator.CustomizeTicksAutomatically(_axisXy);
    }

    /// <summary>
    ///     Converts anc configures the axis according to the scale type and number format specified as the
    ///     <see cref="SelectedScaleTypeDescriptor" />.
    /// </summary>
    private void ProcessSelectedScaleTypeDescriptor()
    {
        ChartUtils.ExecuteOnUiThread(() =>
        {
            _lc.BeginUpdate();

            var scaleType = _selectedScaleTypeDescriptor.ScaleType;
            SetScaleType(scaleType);

            //If axis display value or the minimum value is greater/smaller than the threshold the automatic SI prefix (Auto) number format should be used, otherwise SI prefix without prefix.
            var scaleTypeAndFormatBySelectedNumberFormat = ActualMaximum >= ThresholdForSiPrefixNumberFormat || ActualMinimum <= -ThresholdForSiPrefixNumberFormat
                ? _selectedScaleTypeDescriptor.NumberFormatAboveThreshold
                : _selectedScaleTypeDescriptor.NumberFormatBelowThreshold;

            var numberFormat = MainNumberFormat == NumberFormat.Auto ? scaleTypeAndFormatBySelectedNumberFormat : MainNumberFormat;
            SetNumberFormat(numberFormat);
            _lc.EndUpdate();
        });
    }

    private void SetTooltip(string text)
    {
        if (_tooltipAnnotation != null)
        {
            // Only one hint at a time; the old annotation and its mouse handlers are removed
            // before a new one is added.
            RemoveTooltip();
        }

        ChartUtils.ExecuteOnUiThread(() =>
        {
            // Placed on the first X and Y axes; its position is later set in screen coordinates,
            // so those axes only host it.
            _tooltipAnnotation = new AnnotationXY(_lc.ViewXY, _lc.ViewXY.XAxes[0], _lc.ViewXY.YAxes[0]);
            _chartConfigurator.CustomizeAsTooltipAnnotation(_tooltipAnnotation);
            _tooltipAnnotation.Text = text;
            _lc.ViewXY.Annotations.Add(_tooltipAnnotation);

            _lc.MouseMove += Lc_MouseMove_UpdateAnnotation;
            _lc.MouseLeave += Lc_MouseLeave_HideAnnotation;
        });
    }

    private void RemoveTooltip()
    {
        if (_tooltipAnnotation == null)
        {
            return;
        }

        ChartUtils.ExecuteOnUiThread(() =>
        {
            _lc.ViewXY.Annotations.Remove(_tooltipAnnotation);
            _lc.MouseMove -= Lc_MouseMove_UpdateAnnotation;
            _lc.MouseLeave -= Lc_MouseLeave_HideAnnotation;
            // Cleared inside the UI-thread action; handlers that run before this check for null
            // and return.
            _tooltipAnnotation = null;
        });
    }

    private void Lc_MouseLeave_HideAnnotation(object sender, MouseEventArgs e)
    {
        if (_tooltipAnnotation == null)
        {
            return;
        }

        ChartUtils.ExecuteOnUiThread(() =>
        {
            _tooltipAnnotation.Visible = false;
        });
    }

    private void Lc_MouseMove_UpdateAnnotation(object sender, MouseEventArgs e)
    {
        if (_tooltipAnnotation == null)
        {
            return;
        }

        ChartUtils.ExecuteOnUiThread(() =>
        {
            _lc.BeginUpdate();

            var position = e.GetPosition(_lc);
            var x = (int)position.X;
            var y = (int)position.Y;
            var isOverAxis = _axisXy.IsPositionOver(x, y, false);
            var isOverGraphArea = _lc.ViewXY.IsPositionOverGraphArea(x, y);

            //The tooltip follows the mouse and is only visible while the mouse is over the axis.
            _tooltipAnnotation.LocationScreenCoords.SetValues(x, y);
            // Shown over the axis but not over the plot area, since the axis hit test can overlap
            // the graph area.
            _tooltipAnnotation.Visible = isOverAxis && !isOverGraphArea;
            _lc.EndUpdate();
        });
    }

    private static string AxisXy_FormatLabelUsingToNumberString(object sender, FormatValueLabelEventArgs e)
    {
        // The value is boxed for the object extension; 15 is passed on to ToNumberString together
        // with the axis label format.
        return ((object)e.Value).ToNumberString(e.Axis.LabelsNumberFormat, 15);
    }

    private void MinRangeParameter_ValueChanged(object sender, ValueChangedEventArgs<object> e)
    {
        // Any change in a bound parameter rebuilds the code range from the stored unmodified
        // values.
        ResetToRangeByCode();
    }

    private void MaxRangeParameter_ValueChanged(object sender, ValueChangedEventArgs<object> e)
    {
        ResetToRangeByCode();
    }

    private void OffsetParameter_ValueChanged(object sender, ValueChangedEventArgs<object> e)
    {
        ResetToRangeByCode();
    }
}
