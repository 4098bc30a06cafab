/*
 * WPF user control code-behind; its content and layout come from the paired XAML markup.
 */
using System.Windows.Controls;

namespace Ralrarex.Plugins.AddOns.Connectivity.Docs.IoddTable
{
    /// <summary>
    /// Interaction logic for IoddTableView.xaml
    /// </summary>
    public partial class IoddTableView : UserControl
    {
        public IoddTableView()
        {
            // Loads the XAML-defined element tree; named elements stay null until this call runs.
            InitializeComponent();
        }
    }
}
