/*
 * Wraps a title and an action as a bindable command row. Its state is always `DefaultValue`. By
 * Caliburn.Micro convention, `CanExecute` guards the `Execute` action, so a row built without an
 * action cannot be triggered from the view.
 */
using System;
using Caliburn.Micro;

namespace Ralrarex.Visuals.UserControls.IoLink.ViewModels.Editors
{
    public class CommandItemViewModel : PropertyChangedBase
    {
        private readonly Action _executionAction;
        private readonly string _singleValue;

        public CommandItemViewModel(string title, Action executionAction)
        {
            _singleValue = title;
            _executionAction = executionAction;
        }

        public string CommandName
        {
            // A null title is shown as an empty string.
            get { return _singleValue ?? ""; }
        }

        public ItemState State
        {
            get { return ItemState.DefaultValue; }
        }

        public bool CanExecute => _executionAction != null;

        public void Execute()
        {
            _executionAction.Invoke();
        }
    }
}
