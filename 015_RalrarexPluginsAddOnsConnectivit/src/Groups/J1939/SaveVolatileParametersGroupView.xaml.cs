/*
 * Code-behind for a XAML view; its constructor only loads the layout defined in the markup.
 */
namespace Ralrarex.Plugins.AddOns.Connectivity.Groups.J1939
{
    /// <summary>
    /// Interaction logic for SaveVolatileParametersGroupView.xaml
    /// </summary>
    public partial class SaveVolatileParametersGroupView
    {
        public SaveVolatileParametersGroupView()
        {
            // Controls declared in the XAML do not exist until this generated call has run.
            InitializeComponent();
        }
    }
}
