/*
 * Base view model for a document, built on a Caliburn.Micro Screen. It holds the item currently
 * shown, a sort index that defaults to 0, and a visibility flag that starts true and raises change
 * notification.
 */
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Caliburn.Micro;

namespace Ralrarex.Common.PluginInterfaces
{
    public abstract class DocViewModelBase : Screen, IDocViewModel
    {
        protected DocViewModelBase()
        {
        }

        public IItemModelContainer CurrentItem { get; private set; }

        public virtual int SortingIndex => 0;

        public bool IsVisible
        {
            get => _isVisible;
            // Set only stores the value and raises PropertyChanged when the value differs from the
            // current one.
            set => Set(ref _isVisible, value);
        }

        private bool _isVisible = true;

        public virtual void UpdateCurrentItem(IItemModelContainer item) => CurrentItem = item;
        /// <summary>
        /// By default no document claims any item, so subclasses must override this to take part in
        /// association.
        /// </summary>
        public virtual bool IsAssociatedWithItem(IAssociableItem item) => false;
    }
}
