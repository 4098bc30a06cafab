/*
 * Adds an on/off switch to the action command. SetCanExecute stores the flag that CanExecute
 * returns, and raises CanExecuteChanged on every call, even when the flag is unchanged.
 */
using System;

namespace Ralrarex.Common.Communication.Commands
{
    [Obsolete("Will be replaced with implementation from external library")]
    public class SwitchableCommand : ActionCommand
    {
        /// <summary>
        /// Starts true, so the command is enabled until the first SetCanExecute(false).
        /// </summary>
        private bool _canExecute = true;

        public SwitchableCommand(Action action) : base(action)
        {
        }

        public SwitchableCommand(Action<object> action) : base(action)
        {
        }

        public void SetCanExecute(bool value)
        {
            _canExecute = value;
            InvokeCanExecuteChanged();
        }

        public override bool CanExecute(object parameter)
        {
            return _canExecute;
        }
    }
}
