namespace Ralrarex.Plugins.AddOns.Connectivity.Groups
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for OperatingManualsGroupView.xaml.
    /// </summary>
    public partial class OperatingManualsGroupView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="OperatingManualsGroupView"/> class.
        /// </summary>
        public OperatingManualsGroupView()
        {
            // Loads OperatingManualsGroupView.xaml; named elements stay null until this returns,
            // so later setup must follow it.
            this.InitializeComponent();
        }
    }
}
