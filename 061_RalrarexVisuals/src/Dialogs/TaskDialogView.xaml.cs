using System.Windows;

namespace Ralrarex.Visuals.Dialogs
{
    /// <summary>
    /// View of <see cref="TaskDialogViewModel"/>.
    /// </summary>
    public partial class TaskDialogView : Window
    {
        public TaskDialogView()
        {
            InitializeComponent();
        }
    }
}
