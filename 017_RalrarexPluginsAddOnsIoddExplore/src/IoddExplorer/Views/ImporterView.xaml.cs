/*
 * WPF user control code-behind; the constructor only loads its XAML-defined content.
 */
using System.Windows.Controls;

namespace Ralrarex.Plugins.AddOns.IoddExplorer.IoddExplorer.Views;

public partial class ImporterView : UserControl
{
    public ImporterView()
    {
        this.InitializeComponent();
    }
}
