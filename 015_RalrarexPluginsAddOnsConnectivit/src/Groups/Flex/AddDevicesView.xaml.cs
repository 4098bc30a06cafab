namespace Ralrarex.Plugins.AddOns.Connectivity.Groups.Flex
{
    /// <summary>
    /// Interaction logic for AddDevicesView.xaml
    /// </summary>
    public partial class AddDevicesView
    {
        /// <summary>
        /// The UserControl base class comes from the XAML root element.
        /// </summary>
        public AddDevicesView()
        {
            InitializeComponent();
        }
    }
}
