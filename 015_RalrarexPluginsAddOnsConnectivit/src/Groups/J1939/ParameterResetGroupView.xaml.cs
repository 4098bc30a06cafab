namespace Ralrarex.Plugins.AddOns.Connectivity.Groups.J1939
{
    /// <summary>
    /// Interaction logic for ParameterResetGroupView.xaml
    /// </summary>
    public partial class ParameterResetGroupView
    {
        /// <summary>
        /// The UserControl base class comes from the XAML root element.
        /// </summary>
        public ParameterResetGroupView()
        {
            InitializeComponent();
        }
    }
}
