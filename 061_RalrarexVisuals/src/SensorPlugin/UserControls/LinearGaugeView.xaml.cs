/*
 * Passes the slider width and the gauge's rendered width to a LinearGaugeViewModel when it becomes
 * the DataContext, and sends each later gauge width to it.
 */
using Caliburn.Micro;
using System.Windows;

namespace Ralrarex.Visuals.SensorPlugin.UserControls
{
    /// <summary>
    /// Interaction logic for LinearGaugeView.xaml
    /// </summary>
    public partial class LinearGaugeView
    {
        #region Fields

        private LinearGaugeViewModel? _vm;

        #endregion

        #region Ctor + Dtor

        public LinearGaugeView()
        {
            InitializeComponent();
            DataContextChanged += LinearGaugeView_DataContextChanged;
        }

        private void LinearGaugeView_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // A DataContext of any other type is ignored, and _vm keeps the model it held before.
            if (!(DataContext is LinearGaugeViewModel vm))
            {
                return;
            }
            _vm = vm;
            _vm.SetSliderWidth(PART_Slider.Width);
            // ActualWidth can still be 0 if layout has not run yet; the size-change handler sends
            // the real width later.
            _vm.SetGaugeWidth(PART_Gauge.ActualWidth);
        }

        #endregion

        #region EventHandlers

        private void PART_Gauge_OnSizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Does nothing until a LinearGaugeViewModel has been received.
            _vm?.SetGaugeWidth(e.NewSize.Width);
        }
       
        #endregion
    }
}
