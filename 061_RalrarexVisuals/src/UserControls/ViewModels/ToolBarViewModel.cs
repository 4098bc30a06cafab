/*
 * Holds toolbar items of any type, keeps IsEmpty in step with the initial item collection through
 * its CollectionChanged event, and finds items by type.
 */
using System.Collections.ObjectModel;
using System.Linq;
using Ralrarex.Common.Utils;
using Caliburn.Micro;

namespace Ralrarex.Visuals.UserControls.ViewModels
{
    public class ToolBarViewModel : PropertyChangedBase
    {
        private ObservableCollection<object> _items = new ObservableCollection<object>();
        public ObservableCollection<object> Items
        {
            get => _items;
            set
            {
                _items = value;
                NotifyOfPropertyChange(() => Items);
            }
        }
        
        /// <summary>
        /// Starts true to match the empty collection before any change event has fired.
        /// </summary>
        private bool _isEmpty = true;
        public bool IsEmpty 
        {
            get => _isEmpty;
            set
            {
                _isEmpty = value;
                NotifyOfPropertyChange(() => IsEmpty);
            }
        }
        
        public ToolBarViewModel()
        {
            Items.CollectionChanged +=
                (sender, args) => { IsEmpty = Items.NoneOrNull(); };
        }
            
        /// <summary>
        /// Filters by runtime type, so an item matches when it is, derives from or implements
        /// TTools.
        /// </summary>
        public TTools GetItem<TTools>()
        {
            return Items.OfType<TTools>().FirstOrDef();
        }
    }
}
