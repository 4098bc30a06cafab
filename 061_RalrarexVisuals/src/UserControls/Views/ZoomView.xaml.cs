/*
 * WPF user control whose constructor just loads its XAML-defined layout.
 */
using System.Windows.Controls;

namespace Ralrarex.Visuals.UserControls.Views
{
    public partial class ZoomView : UserControl
    {
        public ZoomView()
        {
            InitializeComponent();
        }
    }
}
