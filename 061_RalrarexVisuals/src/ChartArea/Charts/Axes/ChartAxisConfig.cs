using System;
using System.Collections.Generic;
using System.Linq;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;
using Ralrarex.Common.Utils;

namespace Ralrarex.Visuals.ChartArea.Charts.Axes;

/// <summary>
///     Models a chart axis.
///     A chart axis decorator class for metadata of a device V2 parameter, which is enteted by the firmware
///     developer and can be stored/restored in/from a storage file.
/// </summary>
public class ChartAxisConfig : IChartAxisConfig
{
    /// <summary>
    /// Holds the scale type chosen at start; it can only be set to a type already registered, so
    /// register scale types before setting it.
    /// </summary>
    private ScaleType _initialSelectedScaleType;
    private string _labelForStoring;

    /// <summary>
    /// Holds at most one descriptor per scale type, because each Set...AsSupported call removes the
    /// old entry for its type before adding the new one.
    /// </summary>
    private readonly List<ScaleTypeDescriptor> _supportedScaleTypesAndItsFormats = new();

    private Unit _unitForStoring = Unit.None;

    public ChartAxisConfig(string label, Unit unit, double min, double max)
    {
        // Range limits given here become the axis range by code unless a user range or parameter
        // binding overrides them.
        Label = label;
        Unit = unit;
        MinRangeByCode = min;
        MaxRangeByCode = max;
    }

    public ChartAxisConfig(string label, Unit unit)
    {
        // With this constructor both range limits stay at zero until set later.
        Label = label;
        Unit = unit;
    }

    public ChartAxisConfig(INumericParameter parameter)
    {
        // Title, unit and the limiter's bounds of the parameter give the default label, unit and
        // range.
        Label = parameter.Title;
        Unit = parameter.Unit;
        MinRangeByCode = parameter.Limiter.Min;
        MaxRangeByCode = parameter.Limiter.Max;
    }

    public IAxisTickConfig ManualAxisTickConfig { get; set; }

    public string Label { get; set; }

    /// <summary>
    ///     Gets or sets the unit.
    /// </summary>
    public Unit Unit { get; set; }

    /// <summary>
    ///     Gets or sets the minimum range of the axis by firmware.
    /// </summary>
    public double MinRangeByCode { get; set; }

    /// <summary>
    /// Auto lets the live axis choose a format from the selected scale type and the range
    /// thresholds; any other value is applied as it stands.
    /// </summary>
    public NumberFormat MainNumberFormat { get; set; } = NumberFormat.Auto;

    /// <summary>
    ///     Gets or sets the maximum range of the axis by firmware.
    /// </summary>
    public double MaxRangeByCode { get; set; }

    /// <summary>
    ///     Gets or sets the minimum range of the axis by user.
    /// </summary>
    public double? MinRangeByUser { get; set; }

    /// <summary>
    ///     Gets or sets the maximum range of the axis by user.
    /// </summary>
    public double? MaxRangeByUser { get; set; }

    public bool IsReversed { get; set; }

    public bool IsAutoScaled { get; set; }

    public ScaleType InitialSelectedScaleType
    {
        get => _initialSelectedScaleType;
        set
        {
            // All returns true on an empty list, so setting this before any scale type is
            // registered always throws.
            if (_supportedScaleTypesAndItsFormats.All(scaleTypeAndItsFormat => scaleTypeAndItsFormat.ScaleType != value))
            {
                throw new ArgumentOutOfRangeException(nameof(value));
            }

            _initialSelectedScaleType = value;
        }
    }

    public string LabelForStoring
    {
        // Falls back to the display label when nothing separate was set for storing, so a null or
        // empty value means "use Label".
        get => !string.IsNullOrEmpty(_labelForStoring) ? _labelForStoring : Label;

        set => _labelForStoring = value;
    }

    public Unit UnitForStoring
    {
        // Unit.None works as "not set" here, so the display unit is stored instead; a real None
        // can therefore never be stored apart from Unit.
        get => _unitForStoring != Unit.None ? _unitForStoring : Unit;

        set => _unitForStoring = value;
    }

    /// <summary>
    ///     Adds the linear scale type as a supported scale type with the corresponding number formats.
    /// </summary>
    /// <param name="numberFormatBelowThreshold">
    ///     The number format if the axis minimum and maximum value are within the
    ///     <see cref="PrimaryAxis.ThresholdForSiPrefixNumberFormat" /> (100,000).
    /// </param>
    public void SetLinearScaleTypeAsSupported(NumberFormat numberFormatBelowThreshold = NumberFormat.Default)
    {
        // If the type is not registered, FirstOrDefault gives null and Remove then does nothing,
        // so calling again replaces the format instead of adding a duplicate.
        var scaleTypeAndFormat = _supportedScaleTypesAndItsFormats.FirstOrDefault(scaleTypeAndFormat => scaleTypeAndFormat.ScaleType == ScaleType.Linear);
        _ = _supportedScaleTypesAndItsFormats.Remove(scaleTypeAndFormat);
        _supportedScaleTypesAndItsFormats.Add(new ScaleTypeDescriptor(ScaleType.Linear, numberFormatBelowThreshold));
    }

    /// <summary>
    ///     Adds the logarithmic scale type as a supported scale type with the corresponding number formats.
    /// </summary>
    /// <param name="numberFormatBelowThreshold">
    ///     The number format if the axis minimum and maximum value are within the
    ///     <see cref="PrimaryAxis.ThresholdForSiPrefixNumberFormat" /> (100,000).
    /// </param>
    public void SetLogarithmicScaleTypeAsSupported(NumberFormat numberFormatBelowThreshold = NumberFormat.Default)
    {
        // Same replace-or-add rule as for the linear scale type: one logarithmic entry at most.
        var scaleTypeAndFormat = _supportedScaleTypesAndItsFormats.FirstOrDefault(scaleTypeAndFormat => scaleTypeAndFormat.ScaleType == ScaleType.Logarithmic);
        _ = _supportedScaleTypesAndItsFormats.Remove(scaleTypeAndFormat);
        _supportedScaleTypesAndItsFormats.Add(new ScaleTypeDescriptor(ScaleType.Logarithmic, numberFormatBelowThreshold));
    }

    /// <summary>
    ///     Adds the normalized scale type as a supported scale type with the corresponding number formats.
    /// </summary>
    /// <param name="numberFormatBelowThreshold">
    ///     The number format if the axis minimum and maximum value are within the
    ///     <see cref="PrimaryAxis.ThresholdForSiPrefixNumberFormat" /> (100,000).
    /// </param>
    public void SetNormalizedScaleTypeAsSupported(NumberFormat numberFormatBelowThreshold = NumberFormat.Default)
    {
        // Same replace-or-add rule: one normalized entry at most.
        var scaleTypeAndFormat = _supportedScaleTypesAndItsFormats.FirstOrDefault(scaleTypeAndFormat => scaleTypeAndFormat.ScaleType == ScaleType.Normalized);
        _ = _supportedScaleTypesAndItsFormats.Remove(scaleTypeAndFormat);
        _supportedScaleTypesAndItsFormats.Add(new ScaleTypeDescriptor(ScaleType.Normalized, numberFormatBelowThreshold));
    }

    /// <summary>
    ///     Gets the initially selected scale type descriptor supported by this axis.
    /// </summary>
    /// <returns>The initial selected scale type descriptor.</returns>
    public ScaleTypeDescriptor GetInitialSelectedScaleTypeDescriptor() => _supportedScaleTypesAndItsFormats.FirstOrDefault(scaleTypeAndItsFormat => scaleTypeAndItsFormat.ScaleType == InitialSelectedScaleType);

    /// <summary>
    ///     Gets the list of scale types and the corresponding number format supported by this axis.
    /// </summary>
    /// <returns>The list of scale types supported by this axis.</returns>
    public List<ScaleTypeDescriptor> GetSupportedScaleTypeDescriptors() => _supportedScaleTypesAndItsFormats;
}
