using System.Windows;

namespace Ralrarex.Visuals.SensorPlugin.UserControls
{
    /// <summary>
    /// Interaction logic for StateSelectionComboView.xaml
    /// </summary>
    public partial class StateSelectionComboView 
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="StateSelectionComboView"/> class.
        /// </summary>
        public StateSelectionComboView()
        {
            // The view is bound to its view model by Caliburn.Micro's naming convention, so this
            // class has no logic of its own.
            InitializeComponent();
        }
    }
}
