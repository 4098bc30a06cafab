/*
 * Code-behind for a WPF user control whose constructor just builds its XAML-declared content.
 */
using System.Windows.Controls;

namespace Ralrarex.Plugins.AddOns.IoddExplorer.Groups;

public partial class IoddInfoView : UserControl
{
    public IoddInfoView()
    {
        InitializeComponent();
    }
}
