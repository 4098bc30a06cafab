using System;

namespace Ralrarex.Common.Communication.Commands
{
    /// <summary>
    /// A command from delegates (the library form that replaces <see cref="ActionCommand"/>): it runs
    /// the action and is executable while the optional condition holds; RaiseCanExecuteChanged tells
    /// bound controls to ask again.
    /// </summary>
    public class DelegateCommand : ActionCommand
    {
        private readonly Func<object, bool> _canExecute;

        public DelegateCommand(Action execute, Func<bool> canExecute = null)
            : base(execute)
        {
            if (canExecute != null)
            {
                _canExecute = _ => canExecute();
            }
        }

        public DelegateCommand(Action<object> execute, Func<object, bool> canExecute = null)
            : base(execute)
        {
            _canExecute = canExecute;
        }

        public override bool CanExecute(object parameter)
        {
            return _canExecute?.Invoke(parameter) ?? true;
        }

        public void RaiseCanExecuteChanged()
        {
            InvokeCanExecuteChanged();
        }
    }
}
