/*
 * Bindable tab bar button that runs an async action, reports IsExecuting while the action runs and
 * honours a CanExecute flag set by callers.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Media;
using Caliburn.Micro;

namespace Ralrarex.Visuals.UserControls.ViewModels
{
    public class TabBarButtonViewModel : PropertyChangedBase
    {
        private readonly Func<Task> _action;
        private bool _isExecuting;

        public TabBarButtonViewModel( Func<Task> action, Geometry icon, string toolTip )
        {
            Icon = icon;
            ToolTip = toolTip;
            _action = action;
        }

        public Geometry Icon { get; }

        public string ToolTip { get; }

        private bool _canExecute = true;

        public bool CanExecute
        {
            get => _canExecute;
            set => Set( ref _canExecute, value );
        }

        public bool IsExecuting
        {
            get => _isExecuting;
            private set => Set( ref _isExecuting, value );
        }

        /// <summary>
        /// Returns at once when CanExecute is false, and leaves CanExecute unchanged in either
        /// case.
        /// </summary>
        public async Task Execute()
        {
            if(!CanExecute)
            {
                return;
            }

            IsExecuting = true;

            try
            {
                await _action();
            }
            finally
            {
                // Runs in finally, so IsExecuting is cleared even when the action throws, before
                // the exception propagates.
                IsExecuting = false;
            }
        }
    }
}
