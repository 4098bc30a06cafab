using System.Windows.Controls;

namespace Ralrarex.Ui.Views;

/// <summary>
/// The data that can be restored to its delivered state.
/// </summary>
public partial class DataRestoreView : UserControl
{
    public DataRestoreView()
    {
        InitializeComponent();
    }
}
