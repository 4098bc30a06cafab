/*
 * Builds this WPF user control by loading its paired XAML markup on construction.
 */
using System.Windows.Controls;

namespace Ralrarex.Visuals.UserControls.DeviceTable.IoLink.VariableInfo;

public partial class IoddVariableInfoPopupView : UserControl
{
    public IoddVariableInfoPopupView()
    {
        InitializeComponent();
    }
}
