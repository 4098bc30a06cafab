/*
 * Loads the XAML-defined content of a WPF user control; nothing more.
 */
using System.Windows.Controls;

namespace Ralrarex.Visuals.UserControls.DeviceTable.IoLink.Views;

public partial class ProcessDataViewerTabItemView : UserControl
{
    public ProcessDataViewerTabItemView()
    {
        InitializeComponent();
    }
}
