using System.Windows.Controls;

namespace Ralrarex.Ui.Views;

/// <summary>
/// The person and company of a registration.
/// </summary>
public partial class ContactStepView : UserControl
{
    public ContactStepView()
    {
        InitializeComponent();
    }
}
