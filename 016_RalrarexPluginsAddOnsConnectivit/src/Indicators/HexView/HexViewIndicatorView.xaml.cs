namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.HexView
{
    using System.Windows.Controls;
    using Ralrarex.Visuals.Ex;

    /// <summary>
    /// Interaction logic for HexViewIndicatorView.xaml
    /// </summary>
    public partial class HexViewIndicatorView : UserControl, ICanPauseUpdates, ICanCommitAndCancelEditing
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="HexViewIndicatorView"/> class.
        /// </summary>
        public HexViewIndicatorView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Null when DataContext is unset or of another type; the forwarding members then do
        /// nothing rather than throw.
        /// </summary>
        private HexViewIndicatorViewModel ViewModel => DataContext as HexViewIndicatorViewModel;

        /// <inheritdoc/>
        public void CommitEdit()
        {
            ViewModel?.CommitEdit();
        }

        /// <inheritdoc/>
        public void CancelEdit()
        {
            ViewModel?.CancelEdit();
        }

        /// <inheritdoc/>
        public void PauseUpdate()
        {
            // No pause state is kept here; each call reaches whichever model is current at that
            // moment.
            ViewModel?.PauseUpdate();
        }

        /// <inheritdoc/>
        public void UnpauseUpdate()
        {
            ViewModel?.UnpauseUpdate();
        }
    }
}
