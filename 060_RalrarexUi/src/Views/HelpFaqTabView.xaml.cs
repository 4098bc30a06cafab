using System.Windows.Controls;

namespace Ralrarex.Ui.Views;

/// <summary>
/// The questions and answers by topic.
/// </summary>
public partial class HelpFaqTabView : UserControl
{
    public HelpFaqTabView()
    {
        InitializeComponent();
    }
}
