using Ralrarex.Common.Helpers;
using Ralrarex.Common.Virtualization.Core.New;
using Ralrarex.Common.Virtualization.Core.VirtualValues.VirtualBoolValues;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.LineCharts.VirtualPrimitives;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Cards.DashboardTabCard;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.Sparkline;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.ViewModels;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.LineCharts.LineChartCore.VirtualPrimitives;
using DevExpress.Xpf.Core;
using System.Windows;
using System.Windows.Controls;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.Sparkline
{
    public partial class SparklineIndicatorView : UserControl
    {
        #region Constructors

        public SparklineIndicatorView()
        {
            // Builds MainDockPanel from the XAML. The field stays null until this returns, so code
            // that fills the panel must run after it.
            InitializeComponent();
        }
        #endregion
    }
}
