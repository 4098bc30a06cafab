/*
 * Sets up the dialog window with rounded corners where supported. It then sizes the window once,
 * from the first DialogViewModel it receives as its DataContext.
 */
using System.Windows;

using Ralrarex.Visuals.Ex;

using MahApps.Metro.Controls;

namespace Ralrarex.Visuals.Dialogs
{
    public partial class DialogView : MetroWindow
    {
        public DialogView()
        {
            InitializeComponent();
            this.SetRoundedCornersIfWindows11();
            DataContextChanged += SetInitialWindowDimensions;
        }

        private void SetInitialWindowDimensions(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Unsubscribing first means this runs on the first DataContext change only, even when
            // that value is not a DialogViewModel.
            DataContextChanged -= SetInitialWindowDimensions;
            if (e.NewValue is not DialogViewModel dialog)
            {
                return;
            }
            // A width of 0 or less keeps the window's own size. A positive one also becomes the
            // minimum, so 400 fixes both Width and MinWidth at 400.
            if (dialog.WindowWidth > 0)
            {
                Width = dialog.WindowWidth;
                MinWidth = dialog.WindowWidth;
            }

            if (dialog.WindowHeight > 0)
            {
                Height = dialog.WindowHeight;
                MinHeight = dialog.WindowHeight;
            }
        }
    }
}
