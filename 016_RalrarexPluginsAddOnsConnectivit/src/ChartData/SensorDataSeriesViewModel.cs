/*
 * Describes one chart series: the data member name it plots, fixed at construction, and an
 * overridable brush that defaults to green.
 */
using System.Windows.Media;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.ChartData
{
    public class SensorDataSeriesViewModel
    {
        public SensorDataSeriesViewModel(string valueDataMember)
        {
            ValueDataMember = valueDataMember;
        }

        public string ValueDataMember { get; }

        public virtual SolidColorBrush Brush { get; set; } = Brushes.Green;
    }
}
