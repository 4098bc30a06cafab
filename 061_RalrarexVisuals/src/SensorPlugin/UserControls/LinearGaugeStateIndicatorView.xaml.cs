/*
 * Passes the slider's width and the gauge's rendered width to the view model. This happens once
 * when a LinearGaugeStateIndicatorViewModel becomes the DataContext, and again each time the gauge
 * resizes.
 */
using System.Windows;
using System.Windows.Controls;


namespace Ralrarex.Visuals.SensorPlugin.UserControls
{
    public partial class LinearGaugeStateIndicatorView : UserControl
    {
        #region Fields

        private LinearGaugeStateIndicatorViewModel _vm;

        #endregion


        #region Constructors

        public LinearGaugeStateIndicatorView()
        {
            InitializeComponent();

            DataContextChanged += LinearGaugeStateIndicatorView_DataContextChanged;
        }

        #endregion


        #region Event handling

        private void LinearGaugeStateIndicatorView_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (DataContext is LinearGaugeStateIndicatorViewModel vm)
            {
                _vm = vm;
                _vm.SetSliderWidth(PART_Slider.Width);
                // ActualWidth is the laid-out size and is 0 before the first layout pass; the
                // SizeChanged handler below supplies the real value once layout runs.
                _vm.SetGaugeWidth(PART_Gauge.ActualWidth);
            }
        }

        private void PART_Gauge_OnSizeChanged(object sender, SizeChangedEventArgs e)
        {
            // The view model may not be set yet when the first resize happens, so the call is
            // skipped until it is.
            _vm?.SetGaugeWidth(e.NewSize.Width);
        }

        #endregion
    }
}
