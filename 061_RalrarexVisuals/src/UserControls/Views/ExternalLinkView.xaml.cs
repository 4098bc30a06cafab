/*
 * Code-behind for a WPF user control whose constructor just loads its XAML markup.
 */
using System.Windows.Controls;

namespace Ralrarex.Visuals.UserControls.Views;

public partial class ExternalLinkView : UserControl
{
    public ExternalLinkView()
    {
        InitializeComponent();
    }
}
