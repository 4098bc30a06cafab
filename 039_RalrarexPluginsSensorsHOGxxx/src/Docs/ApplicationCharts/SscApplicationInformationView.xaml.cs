/*
 * Code-behind for a WPF user control that only builds its XAML-defined content.
 */
using System.Windows.Controls;

namespace Ralrarex.Plugins.Sensors.HOGxxx.Docs.ApplicationCharts
{
    /// <summary>
    /// Interaction logic for SscApplicationInformationView.xaml
    /// </summary>
    public partial class SscApplicationInformationView : UserControl
    {
        public SscApplicationInformationView()
        {
            // Creates the elements declared in the paired XAML file.
            InitializeComponent();
        }
    }
}
