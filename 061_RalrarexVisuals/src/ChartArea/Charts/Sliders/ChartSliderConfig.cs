using System.Collections.Generic;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Events;
using Ralrarex.Common.Utils;

namespace Ralrarex.Visuals.ChartArea.Charts.Sliders;

/// <summary>
/// Settings of one slider. The slider shows Offset + value * Factor of its parameter's value; the
/// user can move it no further than the limiting parameters' values.
/// </summary>
public class ChartSliderConfig : ChartSliderConfigBase, IDisposable
{
    private INumericParameter _parameter;
    private double _factor = 1;
    private double _offset;

    public event EventHandler<FactorChangedEventArgs> FactorChanged;

    public event EventHandler<OffsetChangedEventArgs> OffsetChanged;

    public string Title { get; set; } = string.Empty;

    /// <summary>
    /// Setting a parameter fills an empty title from the parameter's title, so set the title first
    /// to keep your own.
    /// </summary>
    public INumericParameter Parameter
    {
        get => _parameter;
        set
        {
            _parameter = value;
            if (string.IsNullOrEmpty(Title))
            {
                Title = _parameter?.Title;
            }
        }
    }

    public ChartSliderHorizontalTitleLocation TitleHorizontalLocation { get; set; } = ChartSliderHorizontalTitleLocation.Right;

    public ChartSliderVerticalTitleLocation TitleVerticalLocation { get; set; }

    public NumberFormat NumberFormat { get; set; } = NumberFormat.Decimal;

    public bool IsBackgroundLowerFilled { get; set; }

    public bool IsBackgroundUpperFilled { get; set; }

    /// <summary>
    /// The slider stays at or below the smallest of these parameters' values.
    /// </summary>
    public IEnumerable<INumericParameter> UpperLimitParameters { get; set; }

    /// <summary>
    /// The slider stays at or above the largest of these parameters' values.
    /// </summary>
    public IEnumerable<INumericParameter> LowerLimitParameters { get; set; }

    public double Factor
    {
        get => _factor;
        set
        {
            if (_factor.Equals(value))
            {
                return;
            }

            _factor = value;
            FactorChanged?.Invoke(this, new FactorChangedEventArgs(value));
        }
    }

    public double Offset
    {
        get => _offset;
        set
        {
            if (_offset.Equals(value))
            {
                return;
            }

            _offset = value;
            OffsetChanged?.Invoke(this, new OffsetChangedEventArgs(value));
        }
    }

    /// <summary>
    /// Drops the handlers of the factor and offset changes.
    /// </summary>
    public void Dispose()
    {
        FactorChanged = null;
        OffsetChanged = null;
    }
}
