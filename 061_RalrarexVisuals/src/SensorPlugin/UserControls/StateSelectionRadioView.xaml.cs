using System.Windows;

namespace Ralrarex.Visuals.SensorPlugin.UserControls
{
    /// <summary>
    /// Interaction logic for StateSelectionRadioView.xaml
    /// </summary>
    public partial class StateSelectionRadioView 
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="StateSelectionRadioView"/> class.
        /// </summary>
        public StateSelectionRadioView()
        {
            // The view is bound to its view model by Caliburn.Micro's naming convention, so this
            // class has no logic of its own.
            InitializeComponent();
        }
    }
}
