using System.Windows.Controls;

namespace Ralrarex.Ui.Views;

/// <summary>
/// The third-party components and the licence of the selected one.
/// </summary>
public partial class ThirdPartyLicensesView : UserControl
{
    public ThirdPartyLicensesView()
    {
        InitializeComponent();
    }
}
