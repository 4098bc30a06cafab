/*
 * Feeds a linear gauge view model the pixel widths it needs: the slider and gauge widths whenever
 * a matching view model becomes the DataContext, then the gauge width again on each resize.
 */
using System.Windows;
using System.Windows.Controls;

namespace Ralrarex.Visuals.SensorPlugin.UserControls.Gauges;

public partial class LinearGaugeStateIndicatorView : UserControl
{
    private LinearGaugeStateIndicatorViewModel _vm;

    public LinearGaugeStateIndicatorView()
    {
        InitializeComponent();

        DataContextChanged += LinearGaugeStateIndicatorView_DataContextChanged;
    }

    private void LinearGaugeStateIndicatorView_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
        if (DataContext is not LinearGaugeStateIndicatorViewModel vm)
        {
            return;
        }

        _vm = vm;

        _vm.SetSliderWidth(PART_Slider.Width);
        _vm.SetGaugeWidth(PART_Gauge.ActualWidth);
    }

    private void PART_Gauge_OnSizeChanged(object sender, SizeChangedEventArgs e)
    {
        // _vm stays null until a matching DataContext arrives, so resizes before that are dropped.
        _vm?.SetGaugeWidth(e.NewSize.Width);
    }
}
