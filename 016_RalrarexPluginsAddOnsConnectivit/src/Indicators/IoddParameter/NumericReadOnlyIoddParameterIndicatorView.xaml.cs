namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.IoddParameter
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for NumericReadOnlyIoddParameterIndicatorView.xaml
    /// </summary>
    public partial class NumericReadOnlyIoddParameterIndicatorView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="NumericReadOnlyIoddParameterIndicatorView"/> class.
        /// </summary>
        public NumericReadOnlyIoddParameterIndicatorView()
        {
            // Assigns MainGrid and DisplayedValueTextBlock from the XAML; both are null until this
            // call returns.
            InitializeComponent();
        }
    }
}
