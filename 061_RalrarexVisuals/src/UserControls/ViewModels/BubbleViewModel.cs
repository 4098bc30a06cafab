/*
 * Holds a bubble's text, tooltip and visibility for binding. Each setter goes through
 * Caliburn.Micro's Set, which stores the value and raises PropertyChanged only when the value
 * actually changes.
 */
using Caliburn.Micro;

namespace Ralrarex.Visuals.UserControls.ViewModels
{
    public class BubbleViewModel : PropertyChangedBase
    {
        private string _text;
        private string _tooltip;
        /// <summary>
        /// Starts visible, so a new bubble shows until a caller sets this to false.
        /// </summary>
        private bool _isVisible = true;

        public BubbleViewModel()
        {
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

        public bool IsVisible
        {
            get
            {
                return _isVisible;
            }

            set
            {
                Set(ref _isVisible, value);
            }
        }
    }
}
