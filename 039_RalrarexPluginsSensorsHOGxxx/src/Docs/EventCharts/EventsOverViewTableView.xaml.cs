using System.Windows.Controls;

namespace Ralrarex.Plugins.Sensors.HOGxxx.Docs.EventCharts;

/// <summary>
/// Interaction logic for EventsOverViewTableView.xaml
/// </summary>
public partial class EventsOverViewTableView : UserControl
{
    /// <summary>
    /// Initializes a new instance of the EventsOverViewTableView class.
    /// </summary>
    public EventsOverViewTableView()
    {
        // Loads the markup from EventsOverViewTableView.xaml; named elements exist only after this
        // call.
        this.InitializeComponent();
    }
}
