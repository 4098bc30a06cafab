/*
 * WPF user control whose code-behind only loads its XAML-defined layout.
 */
using System.Windows.Controls;

namespace Ralrarex.Plugins.AddOns.Connectivity.Groups
{
    public partial class AutoConnectionView : UserControl
    {
        public AutoConnectionView()
        {
            // Must run first so named XAML elements exist before use.
            InitializeComponent();
        }
    }
}
