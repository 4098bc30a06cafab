/*
 * WPF user control with no code of its own; everything it shows is declared in its XAML.
 */
using System.Windows.Controls;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.Shared
{
    public partial class EmptyIndicatorConfigurationView : UserControl
    {
        #region Constructors

        public EmptyIndicatorConfigurationView()
        {
            InitializeComponent();
        }
        #endregion
    }
}
