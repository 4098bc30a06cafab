/*
 * Code-behind for the data-receive warning control; the constructor only loads the layout declared
 * in its XAML, with no further logic.
 */
using System.Windows.Controls;

namespace Ralrarex.Plugins.Sensors.R600V.Groups.RightPane.DeviceState;

/// <summary>
/// Interaction logic for DataReceiveWarningView.xaml
/// </summary>
public partial class DataReceiveWarningView : UserControl
{
    #region c'tors

    public DataReceiveWarningView()
    {
        InitializeComponent();
    }

    #endregion
}
