/*
 * WPF user control code-behind; the constructor only builds the markup-declared visual tree.
 */
using System.Windows.Controls;

namespace Ralrarex.Plugins.AddOns.Catalog.Docs;

public partial class CategoryOverviewDocView : UserControl
{
    public CategoryOverviewDocView()
    {
        InitializeComponent();
    }
}
