/*
 * WPF user control with no logic beyond loading its XAML markup.
 */
using System.Windows.Controls;

namespace Ralrarex.Visuals.UserControls.DeviceTable.IoLink.Views;

public partial class ProcessDataOctetOverviewView : UserControl
{
    public ProcessDataOctetOverviewView()
    {
        InitializeComponent();
    }
}
