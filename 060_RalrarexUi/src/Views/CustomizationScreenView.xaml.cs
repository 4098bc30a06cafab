using System.Windows.Controls;

namespace Ralrarex.Ui.Views;

/// <summary>
/// The customizations, each edited as its kind of value.
/// </summary>
public partial class CustomizationScreenView : UserControl
{
    public CustomizationScreenView()
    {
        InitializeComponent();
    }
}
