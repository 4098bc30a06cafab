/*
 * Holds the name of the currently selected content item for binding. The setter raises
 * PropertyChanged on every assignment, even when the value is unchanged.
 */
using Caliburn.Micro;

namespace Ralrarex.Visuals.UserControls.ViewModels
{
    public class ContentSelectorViewModel : PropertyChangedBase
    {
        private string _currentItemName;

        public string CurrentItemName
        {
            get
            {
                return _currentItemName;
            }

            set
            {
                _currentItemName = value;
                NotifyOfPropertyChange(() => CurrentItemName);
            }
        }
    }
}
