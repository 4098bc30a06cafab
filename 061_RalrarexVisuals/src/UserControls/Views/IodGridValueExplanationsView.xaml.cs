/*
 * Code-behind for a user control whose content is defined in its XAML; constructing it only loads
 * that markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace Ralrarex.Visuals.UserControls.Views
{
    /// <summary>
    /// Interaction logic for IodGridValueExplanationsView.xaml
    /// </summary>
    public partial class IodGridValueExplanationsView : UserControl
    {
        public IodGridValueExplanationsView()
        {
            InitializeComponent();
        }
    }
}
