/*
 * Wraps one drop-down entry, whose content may be any object, together with a flag for drawing a
 * separator below it. Both setters raise PropertyChanged on every assignment.
 */
using Caliburn.Micro;

namespace Ralrarex.Visuals.UserControls.ViewModels
{
    public class DropDownItemViewModel : PropertyChangedBase
    {
        private object _content;
        /// <summary>
        /// Defaults to false, so an entry has no separator unless a caller asks for one.
        /// </summary>
        private bool _hasSeparatorBelow;

        public DropDownItemViewModel(object content)
        {
            Content = content;
        }

        public object Content
        {
            get
            {
                return _content;
            }

            set
            {
                _content = value;
                NotifyOfPropertyChange(() => Content);
            }
        }

        public bool HasSeparatorBelow
        {
            get
            {
                return _hasSeparatorBelow;
            }
            set
            {
                _hasSeparatorBelow = value;
                NotifyOfPropertyChange(() => HasSeparatorBelow);
            }
        }
    }
}
