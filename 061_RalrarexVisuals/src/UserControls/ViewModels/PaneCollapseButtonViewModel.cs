/*
 * Holds a pane's collapsed flag and a command that flips it, so a bound view can collapse or
 * expand the pane.
 */
using Ralrarex.Common.Communication.Commands;
using Caliburn.Micro;
using System.Windows.Input;

namespace Ralrarex.Visuals.UserControls.ViewModels
{
    public class PaneCollapseButtonViewModel : PropertyChangedBase
    {
        public PaneCollapseButtonViewModel()
        {
            CollapseButtonCommand = new DelegateCommand(
                () =>
                {
                    IsCollapsed = !IsCollapsed;
                });
        }

        private bool _isCollapsed;
        public bool IsCollapsed
        {
            get => _isCollapsed;
            set
            {
                // A notification is raised on every assignment, including one that does not change
                // the value.
                _isCollapsed = value;
                NotifyOfPropertyChange(() => IsCollapsed);
            }
        }

        public ICommand CollapseButtonCommand { get; }
    }
}
