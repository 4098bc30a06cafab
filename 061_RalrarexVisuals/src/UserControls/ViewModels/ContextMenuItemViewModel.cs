/*
 * Describes one context menu entry: a header text, a fixed enabled flag, and a command built from
 * the given action.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;

using Ralrarex.Common.Communication.Commands;

namespace Ralrarex.Visuals.UserControls.ViewModels
{
    public class ContextMenuItemViewModel
    {
        public ContextMenuItemViewModel(string header, Action action, bool isEnabled = true)
        {
            // The command is built from the action alone, and IsEnabled is kept as a separate
            // read-only flag that the command does not consult.
            Command = new DelegateCommand(action);
            IsEnabled = isEnabled;
            Header = header;
        }

        public string Header { get; }

        public bool IsEnabled { get; }

        public IReadOnlyList<ContextMenuItemViewModel> Children { get; }

        public ICommand Command { get; }
    }
}
