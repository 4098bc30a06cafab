using System.Windows.Controls;

namespace Ralrarex.Ui.Views;

/// <summary>
/// The terms and conditions tab.
/// </summary>
public partial class TermsAndConditionsView : UserControl
{
    public TermsAndConditionsView()
    {
        InitializeComponent();
    }
}
