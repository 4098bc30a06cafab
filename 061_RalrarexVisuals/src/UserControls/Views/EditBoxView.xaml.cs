using System.Windows.Controls;

namespace Ralrarex.Visuals.UserControls.Views;

/// <summary>
/// The view of an EditBoxViewModel: its text, checked by the model's validator.
/// </summary>
public partial class EditBoxView : UserControl
{
    public EditBoxView()
    {
        InitializeComponent();
    }
}
