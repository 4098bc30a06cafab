/*
 * Pair of lower and upper slider values with titles, a unit and an orientation. Each value raises
 * its own change event carrying scaled values. The inner and outer bands can be toggled directly
 * or bound to a long parameter through two enum states.
 */
using Ralrarex.Common.Utils;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Visuals.ChartArea.Charts.Sliders;

public interface IChartRangeSlider
{
    event EventHandler<SliderScaledValueChangedEventArgs> LowerValueChanged;
    event EventHandler<SliderScaledValueChangedEventArgs> UpperValueChanged;

    Unit Unit { get; set; }

    SliderOrientation Orientation { get; }

    double LowerValue { get; set; }

    double UpperValue { get; set; }

    string TitleLowerSlider { get; set; }

    string TitleUpperSlider { get; set; }

    bool IsInnerBandVisible { get; set; }

    bool IsOuterBandVisible { get; set; }

    void Dispose();

    void BindInnerOuterBandVisibilityToParameter(
        ILongParameter parameter, 
        Enum innerBandIsVisibleState, 
        Enum outerBandIsVisibleState
        );
}
