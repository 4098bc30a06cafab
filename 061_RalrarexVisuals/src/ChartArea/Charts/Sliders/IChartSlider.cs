/*
 * Single slider with a value, title, unit and orientation that raises ScaledValueChanged. Its
 * lower and upper bands can be toggled directly or bound to a long parameter through two enum
 * states.
 */
using Ralrarex.Common.Utils;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Visuals.ChartArea.Charts.Sliders;

public interface IChartSlider
{
    event EventHandler<SliderScaledValueChangedEventArgs> ScaledValueChanged;

    double Value { get; set; }

    string Title { get; set; }

    bool IsLowerBandVisible { get; set; }

    bool IsUpperBandVisible { get; set; }

    Unit Unit { get; set; }

    SliderOrientation Orientation { get; }

    void Dispose();

    void BindLowerUpperBandVisibilityToParameter(
            ILongParameter parameter, 
            Enum lowerBandIsVisibleState, 
            Enum upperBandIsVisibleState
            );
}
