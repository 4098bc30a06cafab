namespace Ralrarex.Plugins.AddOns.Connectivity.Groups.J1939
{
    /// <summary>
    /// Interaction logic for StoreAndRestoreGroupView.xaml
    /// </summary>
    public partial class StoreAndRestoreGroupView
    {
        /// <summary>
        /// The UserControl base class comes from the XAML root element.
        /// </summary>
        public StoreAndRestoreGroupView()
        {
            InitializeComponent();
        }
    }
}
