/*
 * Code-behind for a user control that only calls InitializeComponent to build its XAML content.
 */
using System.Windows;
using System.Windows.Controls;

namespace Ralrarex.Visuals.UserControls.DeviceTable.IoLink.Views.ProcessDataViewerOctetViews;

public partial class OctetSubIndexValueRowView : UserControl
{
    public OctetSubIndexValueRowView()
    {
        InitializeComponent();
    }
}
