/*
 * Code-behind for a user control that forwards commit and cancel requests to its numeric input
 * view model, when one is set as DataContext.
 */
using Ralrarex.Visuals.Ex;
using System.Windows.Controls;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.NumericInput
{
    public partial class NumericInputIndicatorView : UserControl, ICanCommitAndCancelEditing
    {
        public NumericInputIndicatorView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Null when DataContext is unset or of another type, so both methods below then do
        /// nothing.
        /// </summary>
        private NumericInputIndicatorViewModel ViewModel => DataContext as NumericInputIndicatorViewModel;

        public void CommitEdit()
        {
            ViewModel?.CommitEdit();
        }

        public void CancelEdit()
        {
            ViewModel?.CancelEdit();
        }
    }
}
