/*
 * Base view model for a document split into sub-tabs, with each sub-document acting as a tab. The
 * selected tab is checked against the current SubDocs every time it is read, so it stays valid
 * after SubDocs is replaced. DisplayName and IsVisible raise change notification. The selection
 * does not.
 */
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Caliburn.Micro;
using System.Collections.Generic;
using System.Linq;

namespace Ralrarex.Common.PluginInterfaces
{
    public abstract class TabbedDocViewModelBase : PropertyChangedBase, ITabbedDocViewModel
    {
        private ITabItem _selectedSubTabItem;
        private string _documentName = string.Empty;
        private bool _isVisible = true;

        protected TabbedDocViewModelBase()
        {
        }

        public string DisplayName
        {
            get => _documentName;
            set => Set(ref _documentName, value);
        }

        public IItemModelContainer CurrentItem { get; private set; }

        public virtual int SortingIndex => 0;

        public IEnumerable<IDocViewModel> SubDocs { get; set; }

        /// <summary>
        /// This is the same sequence as SubDocs, seen as tab items through interface covariance; it
        /// is not a copy.
        /// </summary>
        public IEnumerable<ITabItem> SubTabItems => SubDocs;

        public ITabItem SelectedSubTabItem
        {
            get
            {
                // The getter also writes the field. For example, with SubDocs [A, B] and B
                // selected, replacing SubDocs with [A, C] makes the next read return A. With an
                // empty SubDocs it returns null.
                _selectedSubTabItem = SubTabItems.FirstOrDefault(tabItem => tabItem.Equals(_selectedSubTabItem)) 
                    ?? SubTabItems.FirstOrDefault();

                return _selectedSubTabItem;
            }
            // A value that is not among SubTabItems stores null, so the next read falls back to
            // the first tab.
            set => _selectedSubTabItem = SubTabItems.FirstOrDefault(tabItem => tabItem.Equals(value));
        }

        public bool IsVisible
        {
            get => _isVisible;
            set => Set(ref _isVisible, value);
        }

        public void UpdateCurrentItem(IItemModelContainer item) => CurrentItem = item;

        public virtual bool IsAssociatedWithItem(IAssociableItem item) => false;
    }
}
