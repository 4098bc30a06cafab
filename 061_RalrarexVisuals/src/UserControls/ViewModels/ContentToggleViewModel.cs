/*
 * Holds the name of the content item currently toggled on, for binding. PropertyChanged is raised
 * on every assignment, whether or not the value changed.
 */
using Caliburn.Micro;

namespace Ralrarex.Visuals.UserControls.ViewModels
{
    public class ContentToggleViewModel : PropertyChangedBase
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
