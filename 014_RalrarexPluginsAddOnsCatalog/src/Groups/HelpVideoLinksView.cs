/*
 * Code-behind for a WPF user control; the constructor loads the layout compiled from its markup.
 */
using System.Windows.Controls;

namespace Ralrarex.Plugins.AddOns.Catalog.Groups;

public partial class HelpVideoLinksView : UserControl
{
    public HelpVideoLinksView()
    {
        InitializeComponent();
    }
}
