/*
 * Common contract of the chart view models. It combines X and Y axis functions, X parameter
 * bindings, a start/stop refresh trigger, a background color and disposal. On top of those it adds
 * a tag, zoom and pause flags, point and range sliders, range setting and reset, view reset, data
 * for storing and settings reading.
 */
using System.Collections.Generic;
using Ralrarex.Common.SensorPlugin;
using Ralrarex.Common.SensorPlugin.ValueHandler;
using Ralrarex.Visuals.ChartArea.Charts.Axes;
using Ralrarex.Visuals.ChartArea.Charts.Data;
using Ralrarex.Visuals.ChartArea.Charts.Sliders;
using Ralrarex.Visuals.ChartArea.Configuration;
using Ralrarex.Visuals.Utils;

namespace Ralrarex.Visuals.ChartArea.Charts;

public interface IChartViewModel
    : IHavePrimaryAxisXBasicFunctions,
        IHavePrimaryAxisYBasicFunctions,
        IHavePrimaryAxisXParameterBindingFunctions,
        IHaveStartAndStoppableRefreshTrigger,
        IHaveBackgroundColor,
        IDisposable
{
    object? Tag { get; set; }

    bool RectangleZoomIsActive { get; set; }

    bool IsPaused { get; set; }

    List<IChartSlider> Sliders { get; }

    List<IChartRangeSlider> RangeSliders { get; }

    void SetAxesRangesByCode(double yRangeMin, double yRangeMax, double xRangeMin, double xRangeMax);

    void ResetAxesRanges();

    /// <summary>
    /// Two value handlers feed the lower and upper bounds; selLimiting defaults to true.
    /// </summary>
    public ChartRangeSlider<T> AddRangeSlider<T>(ChartRangeSliderConfig chartRangeSliderConfig,
        IValueHandler<T> lowerValueHandler, IValueHandler<T> upperValueHandler, bool selLimiting = true);

    public ChartSlider<T> AddSlider<T>(ChartSliderConfig chartSliderConfig, IValueHandler<T> valueHandler);

    void ClearSliders();

    void ClearRangeSliders();

    void ResetView();

    IEnumerable<IChartData> GetDataForStoring();

    void ReadSettings();
}
