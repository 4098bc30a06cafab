/*
 * Describes one dialog button. Its label, tooltip and enabled state raise change notifications
 * through Caliburn.Micro's Set, while the icon, result and close-ordering flag are fixed at
 * construction. The stored action runs only when InvokeAction is called.
 * CloseBeforeActionInvocation is only exposed here, and nothing in this type acts on it.
 */
using System;
using System.Windows.Media;
using Caliburn.Micro;

namespace Ralrarex.Visuals.Dialogs
{
    public class DialogButtonDefinition : PropertyChangedBase
    {
        private readonly Action _action;

        private string _text;

        private string _tooltip;

        private bool _isEnabled = true;

        public DialogButtonDefinition(
            string text,
            Geometry icon = null,
            bool? result = null,
            Action action = null,
            bool closeBeforeActionInvocation = false)
        {
            Text = text;
            Icon = icon;
            Result = result;
            _action = action;
            CloseBeforeActionInvocation = closeBeforeActionInvocation;
        }

        /// <summary>
        /// Defaults to null when no result is given, so a button can carry no true or false
        /// outcome; it cannot change after construction.
        /// </summary>
        public bool? Result { get; }

        public bool IsEnabled
        {
            get
            {
                return _isEnabled;
            }
            set
            {
                Set(ref _isEnabled, value);
            }
        }

        public string Text
        {
            get
            {
                return _text;
            }
            set
            {
                Set(ref _text, value);
            }
        }

        public string Tooltip
        {
            get
            {
                return _tooltip;
            }
            set
            {
                Set(ref _tooltip, value);
            }
        }

        public Geometry Icon { get; }

        public bool CloseBeforeActionInvocation { get; }

        public void InvokeAction()
        {
            // Does nothing when no action was passed to the constructor.
            _action?.Invoke();
        }
    }
}
