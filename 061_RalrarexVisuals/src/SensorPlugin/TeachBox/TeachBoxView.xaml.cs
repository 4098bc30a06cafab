using System.Windows;

namespace Ralrarex.Visuals.SensorPlugin.TeachBox
{
    /// <summary>
    /// Interaction logic for TeachBoxView.xaml
    /// </summary>
    public partial class TeachBoxView 
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TeachBoxView"/> class.
        /// </summary>
        public TeachBoxView()
        {
            // The view is bound to its view model by Caliburn.Micro's naming convention, so this
            // class has no logic of its own.
            InitializeComponent();
        }
    }
}
