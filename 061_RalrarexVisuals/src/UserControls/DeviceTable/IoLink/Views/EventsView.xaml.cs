/*
 * Constructs a WPF user control whose layout comes from XAML.
 */
using System.Windows.Controls;

namespace Ralrarex.Visuals.UserControls.DeviceTable.IoLink.Views;

public partial class EventsView : UserControl
{
    public EventsView()
    {
        InitializeComponent();
    }
}
