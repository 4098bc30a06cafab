/*
 * Loads the paired XAML layout whenever this WPF user control is constructed.
 */
using System.Windows.Controls;

namespace Ralrarex.Visuals.UserControls.DeviceTable.IoLink.VariableInfo;

public partial class IoddVariableInfoGroupView : UserControl
{
    public IoddVariableInfoGroupView()
    {
        InitializeComponent();
    }
}
