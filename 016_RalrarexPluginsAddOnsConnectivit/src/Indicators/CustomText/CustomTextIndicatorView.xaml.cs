namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.CustomText
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for CustomTextIndicatorView.xaml
    /// </summary>
    public partial class CustomTextIndicatorView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CustomTextIndicatorView"/> class.
        /// </summary>
        public CustomTextIndicatorView()
        {
            // The XAML holds only an unnamed Grid, so this call creates no named fields.
            InitializeComponent();
        }
    }
}
