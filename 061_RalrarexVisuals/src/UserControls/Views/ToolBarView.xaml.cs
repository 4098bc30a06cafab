/*
 * Code-behind for a toolbar user control that builds its XAML layout and attaches an empty Loaded
 * handler.
 */
using System.Windows;
using System.Windows.Controls;

namespace Ralrarex.Visuals.UserControls.Views
{
    /// <summary>
    /// Interaction logic for ToolBarView.xaml
    /// </summary>
    public partial class ToolBarView : UserControl
    {
        public ToolBarView()
        {
          Loaded += ToolBarView_Loaded;
          InitializeComponent();
        }

        /// <summary>
        /// Runs on each Loaded event and does no work.
        /// </summary>
        private void ToolBarView_Loaded(object sender, RoutedEventArgs e)
        {
        }
    }
}
