/*
 * Wraps either a parameterless or a one-argument delegate as a WPF ICommand. Execute picks the
 * call by the runtime type of the stored delegate, and a parameterless action ignores the command
 * parameter. CanExecute is always true unless a subclass overrides it. Subclasses raise
 * CanExecuteChanged through the protected helper.
 */
using System;
using System.Windows.Input;
using Caliburn.Micro;

namespace Ralrarex.Common.Communication.Commands
{
    [Obsolete("Will be replaced with implementation from external library")]
    public class ActionCommand : PropertyChangedBase, ICommand
    {
        /// <summary>
        /// Typed as object so that either delegate shape fits. A null delegate matches neither
        /// case, so Execute then does nothing.
        /// </summary>
        private readonly object _action;

        public ActionCommand(Action action)
        {
            _action = action;
        }

        public ActionCommand(Action<object> action)
        {
            _action = action;
        }

        public event EventHandler CanExecuteChanged;

        public virtual bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {
            switch(_action)
            {
                case Action action:
                    action.Invoke();
                    break;
                case Action<object> action:
                    action.Invoke(parameter);
                    break;
            }
        }

        protected void InvokeCanExecuteChanged()
        {
            CanExecuteChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
