/*
 * WPF user control that only loads its paired XAML and defines no members of its own.
 */
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.Sparkline;
using System.Windows;
using System.Windows.Controls;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.Sparkline
{
    public partial class SparklineIndicatorView : UserControl
    {
        #region Constructors

        public SparklineIndicatorView()
        {
            // Loads the XAML-declared content when the control is constructed.
            InitializeComponent();
        }
        #endregion
    }
}
