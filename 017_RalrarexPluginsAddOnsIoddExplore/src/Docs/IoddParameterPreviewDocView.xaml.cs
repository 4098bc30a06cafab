/*
 * Code-behind for a WPF user control, whose constructor only loads its XAML layout.
 */
using System.Windows.Controls;

namespace Ralrarex.Plugins.AddOns.IoddExplorer.Docs;

public partial class IoddParameterPreviewDocView : UserControl
{
    public IoddParameterPreviewDocView()
    {
        InitializeComponent();
    }
}
