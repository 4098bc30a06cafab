/*
 * Code-behind that feeds the slider and gauge widths into a LinearGaugeViewModel so it can place
 * the slider in pixels.
 */
using System.Windows;
using System.Windows.Controls;

namespace Ralrarex.Visuals.SensorPlugin.UserControls.Gauges;

public partial class LinearGaugeView : UserControl
{
  private LinearGaugeViewModel? _vm;

  public LinearGaugeView() {
    InitializeComponent();
    DataContextChanged += LinearGaugeView_DataContextChanged;
  }

  private void LinearGaugeView_DataContextChanged(object sender,
    DependencyPropertyChangedEventArgs e) {
    if (DataContext is not LinearGaugeViewModel viewModel)
      return;

    _vm = viewModel;
    _vm.SetSliderWidth(PART_Slider.Width);
    _vm.SetGaugeWidth(PART_Gauge.ActualWidth);
  }

  /// <summary>
  /// Keeps the pixel scale current when the gauge is resized; does nothing until a view model is
  /// bound.
  /// </summary>
  private void PART_Gauge_OnSizeChanged(object sender, SizeChangedEventArgs e) {
    _vm?.SetGaugeWidth(e.NewSize.Width);
  }
}
