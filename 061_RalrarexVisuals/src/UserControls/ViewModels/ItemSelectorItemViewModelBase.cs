/*
 * Base for tree entries in an item selector: it holds the text, tooltip, selection, expansion and
 * two visibility flags, plus a list of child entries. Filter walks the tree depth-first. Each
 * entry first matches its own text, then filters its children, then combines the results into
 * VisibleChildOrSelf. After that it decides whether to expand, or whether to show its whole
 * subtree collapsed when only the entry itself matched.
 */
using System;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Caliburn.Micro;
using System.Windows;

namespace Ralrarex.Visuals.UserControls.ViewModels
{
    public abstract class ItemSelectorItemViewModelBase : PropertyChangedBase, IItemSelectorItemViewModel, IItemModelContainer
    {
        private bool _fontWeightBold;
        private bool _isExpanded;
        private bool _isSelected;
        private object _itemModel;
        private string _text;
        private string _toolTipText;
        private bool _visibleChildOrSelf = true;
        private bool _visibleSelf = true;
        /// <summary>
        /// When set, an extra match test used by Filter on filterable entries; it is combined with
        /// the text match by OR.
        /// </summary>
        protected Func<string, bool> ExtendedFilter;

        public Thickness Margin { get; set; } = new(0, 0, 0, 0);

        public BindableCollection<IItemSelectorItemViewModel> Children { get; } = new BindableCollection<IItemSelectorItemViewModel>();

        protected ItemSelectorItemViewModelBase(object itemModel, bool filterable = true)
        {
            ItemModel = itemModel;
            Filterable = filterable;
        }
        public string ToolTipText
        {
            get => _toolTipText;
            set
            {
                _toolTipText = value;
                NotifyOfPropertyChange(nameof(ToolTipText));
            }
        }

        public bool FontWeightBold
        {
            get => _fontWeightBold;
            set
            {
                _fontWeightBold = value;
                NotifyOfPropertyChange(nameof(FontWeightBold));
            }
        }

        /// <summary>
        /// VisibleSelf is whether this entry matched the last search; VisibleChildOrSelf is whether
        /// it or any descendant did. Both setters skip the change notification when the value is
        /// unchanged.
        /// </summary>
        public bool VisibleSelf
        {
            get => _visibleSelf;
            set
            {
                if (value == _visibleSelf)
                {
                    return;
                }
                
                _visibleSelf = value;
                NotifyOfPropertyChange(nameof(VisibleSelf));
            }
        }

        public string Text
        {
            get => _text;
            set
            {
                _text = value;
                NotifyOfPropertyChange(nameof(Text));
            }
        }

        public string Category { get; set; }

        public bool VisibleChildOrSelf
        {
            get => _visibleChildOrSelf;
            set
            {
                if (value == _visibleChildOrSelf)
                {
                    return;
                }
                
                _visibleChildOrSelf = value;
                NotifyOfPropertyChange(nameof(VisibleChildOrSelf));
            }
        }

        /// <summary>
        /// When the entry's collapsed state is kept, and whether it expands by itself (an entry
        /// gives its own).
        /// </summary>
        public virtual Utils.CollapsedStateSaveBehaviour SaveBehaviour => Utils.CollapsedStateSaveBehaviour.Session;

        /// <summary>
        /// Overridable default for how the collapsed state is treated, paired with SaveBehaviour
        /// above.
        /// </summary>
        public virtual Utils.CollapsedStateBehaviour CollapsedBehaviour => Utils.CollapsedStateBehaviour.Remember;

        public bool IsExpanded
        {
            get => _isExpanded;
            set
            {
                _isExpanded = value;
                NotifyOfPropertyChange(nameof(IsExpanded));
            }
        }

        public bool IsSelected
        {
            get => _isSelected;
            set
            {
                _isSelected = value;
                NotifyOfPropertyChange(nameof(IsSelected));
            }
        }

        public object ItemModel
        {
            get => _itemModel;
            // PropertyChangedBase.Set raises the change only when the value actually differs.
            protected set => Set(ref _itemModel, value, nameof(ItemModel));
        }
        /// <summary>
        /// Non-filterable entries always match in Filter and expand when the search text is empty.
        /// </summary>
        public bool Filterable { get; }

        public virtual IItemSelectorItemViewModel AddChild(IItemSelectorItemViewModel child)
        {
            Children.Add(child);
            return child;
        }
        
        /// <summary>
        /// Inserts before the first child for which isBefore(child, existing) is true; if there is
        /// none, the child is added through the overridable AddChild.
        /// </summary>
        public virtual IItemSelectorItemViewModel AddChildSorted(IItemSelectorItemViewModel child, Func<IItemSelectorItemViewModel, IItemSelectorItemViewModel, bool> isBefore)
        {
            var childrenCount = Children.Count; 
            for (var index = 0; index < childrenCount; index++)
            {
                if (isBefore(child, Children[index]))
                {
                    Children.Insert(index, child);
                    return child;
                }
            }
            
            return AddChild(child);
        }
        
        public virtual void Filter(string searchText)
        {
            var isMatch = true;
            // The match is a case-insensitive substring test: for example, the search "ab" matches
            // "Cabin". An empty search, empty text or a non-filterable entry keeps the match true.
            if (Filterable && !string.IsNullOrEmpty(searchText) && !string.IsNullOrEmpty(_text))
            {
                isMatch = _text.ToLower().Contains(searchText.ToLower());
            }

            if (ExtendedFilter is not null && Filterable)
            {
                isMatch = isMatch || ExtendedFilter(searchText);
            }

            VisibleSelf = isMatch;

            // Children are filtered before this entry's result is final, so any entry with a
            // matching descendant stays visible.
            var visibleChildOrSelf = VisibleSelf;
            var childFound = false;
            foreach (var child in Children)
            {
                child.Filter(searchText);
                visibleChildOrSelf |= child.VisibleChildOrSelf;
                childFound |= child.VisibleChildOrSelf;
            }

            VisibleChildOrSelf = visibleChildOrSelf;
            // Runs after the children have been filtered, so ShowAllUnmatchedDescendants can
            // override their results.
            EnsureItemExpandedForMatchingChildren(searchText, childFound);
        }

        /// <summary>
        /// Makes the whole subtree reachable and collapsed, but leaves each entry's VisibleSelf as
        /// it is.
        /// </summary>
        public void ShowAllUnmatchedDescendants()
        {
            VisibleChildOrSelf = true;
            IsExpanded = false;

            foreach (var child in Children)
            {
                child.ShowAllUnmatchedDescendants();
            }
        }

        private void EnsureItemExpandedForMatchingChildren(string searchText, bool hasVisibleChildren)
        {
            if (searchText?.Length > 0)
            {
                // For example, with the search "ab", a parent "Abc" whose children all fail to
                // match shows every child, collapsed. A parent that is visible only through a
                // matching child is expanded.
                if (VisibleSelf && !hasVisibleChildren)
                {
                    ShowAllUnmatchedDescendants();
                }
                else if (VisibleChildOrSelf)
                {
                    IsExpanded = true;
                }
            }
            else if (!Filterable)
            {
                IsExpanded = true;
            }
        }
    }
}
