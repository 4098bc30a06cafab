/*
 * Code-behind for a user control whose content and layout come entirely from its XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace Ralrarex.Visuals.UserControls.DeviceTable.IoLink.Views.ProcessDataViewerOctetViews;

public partial class CompactOctetBitInfoRowView : UserControl
{
    public CompactOctetBitInfoRowView()
    {
        InitializeComponent();
    }
}
