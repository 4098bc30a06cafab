/*
 * Base view model for a group of content shown next to a document. Its association test is a
 * swappable condition object that starts as NotAssociatedCondition, so a group is tied to a
 * document only once a different condition is assigned. It also carries the current item, display
 * settings that subclasses can override, and help-tip fields. Assigning DisplayName or IsVisible
 * raises change notification through Caliburn's Set.
 */
using Ralrarex.Common.HelpTip;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.Utils;
using Ralrarex.Common.Utils.Associate;
using Caliburn.Micro;

namespace Ralrarex.Common.PluginInterfaces
{
    public abstract class GroupContentViewModelBase : Screen, IGroupContentViewModel
    {
        private string _displayName = "Unnamed Group";
        private bool _isVisible = true;

        protected GroupContentViewModelBase()
        {
        }

        public IItemModelContainer CurrentItem { get; private set; }

        /// <summary>
        /// Starts at 0 and can be changed only by subclasses.
        /// </summary>
        public virtual int SortingIndex { get; protected set; }

        public virtual bool IsOnAlternativePane => false;

        public virtual bool IsOnBottom => false;

        public bool WasFirstTimeCollapsed { get; set; }

        /// <summary>
        /// Default condition; IsGroupAssociatedWith gives its answer for every item and document
        /// pair until a different condition is assigned.
        /// </summary>
        public IAssociatedCondition AssociatedCondition { get; set; } = new NotAssociatedCondition();

        public IHelpTipService HelpTipService { get; set; }

        public string HelpId { get; set; }

        public bool HelpIsValid { get; set; }

        public override string DisplayName
        {
            get => _displayName;
            set => Set(ref _displayName, value);
        }

        public bool IsVisible
        {
            get => _isVisible;
            // Only subclasses can show or hide the group, so its visibility cannot be toggled from
            // outside.
            protected set => Set(ref _isVisible, value);
        }

        public virtual void UpdateCurrentItem(IItemModelContainer item) => CurrentItem = item;

        public virtual bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc) => AssociatedCondition.Evaluate(item, doc);

        /// <summary>
        /// Does nothing here; subclasses that hold resources override it.
        /// </summary>
        public virtual void Dispose()
        {
        }
    }
}
