/*
 * Holds the settings for a two-slider range. Titles default to empty, limiting each slider by the
 * other is on by default, both horizontal title placements default to Right, and both background
 * fills stay off unless set. The parameter setters fill an empty title from the parameter's Title.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;

namespace Ralrarex.Visuals.ChartArea.Charts.Sliders;

public class ChartRangeSliderConfig : ChartSliderConfigBase
{
    private INumericParameter _parameterLowerSlider;
    private INumericParameter _parameterUpperSlider;

    public string TitleUpperSlider { get; set; } = string.Empty;
    public string TitleLowerSlider { get; set; } = string.Empty;

    public bool IsLimitationByOtherSliderEnabled { get; set; } = true;

    public bool IsBackgroundInsideFilled { get; set; }

    public bool IsBackgroundOutsideFilled { get; set; }

    public ChartSliderHorizontalTitleLocation LowerSliderTitleHorizontalLocation { get; set; }
       = ChartSliderHorizontalTitleLocation.Right;

    public ChartSliderHorizontalTitleLocation UpperSliderTitleHorizontalLocation { get; set; }
       = ChartSliderHorizontalTitleLocation.Right;

    public ChartSliderVerticalTitleLocation LowerSliderTitleVerticalLocation { get; set; }

    public ChartSliderVerticalTitleLocation UpperSliderTitleVerticalLocation { get; set; }

    public INumericParameter ParameterLowerSlider
    {
        get => _parameterLowerSlider;
        set
        {
            _parameterLowerSlider = value;
            // A title set before the parameter is kept; a title set after it overwrites the one
            // taken from the parameter.
            if(string.IsNullOrEmpty(TitleLowerSlider))
            {
                TitleLowerSlider = _parameterLowerSlider.Title;
            }
        }
    }

    public INumericParameter ParameterUpperSlider
    {
        get => _parameterUpperSlider;
        set
        {
            _parameterUpperSlider = value;
            if(string.IsNullOrEmpty(TitleUpperSlider))
            {
                TitleUpperSlider = _parameterUpperSlider.Title;
            }
        }
    }
}
