/*
 * One option in a radio-style list, carrying display text, an optional subtitle and tooltip, and
 * an opaque ItemId used to look it up. Selection can only be switched on through IsSelected.
 * Switching it off goes through Unselect, which RadioBoxViewModel calls on the other items.
 */
using Ralrarex.Common.Utils;
using Caliburn.Micro;

namespace Ralrarex.Visuals.UserControls.ViewModels
{
    public class RadioBoxItem : PropertyChangedBase
    {
        public RadioBoxItem(string text, object id)
        {
            Text = text;
            ItemId = id;
        }

        public object ItemId { get; }
        
        private string _text;

        public string Text
        {
            get => _text;
            set => Set( ref _text, value );
        }

        private string _subTitle;

        public string SubTitle
        {
            get => _subTitle;
            set
            {
                Set( ref _subTitle, value );
                // HasSubTitle is derived from SubTitle, so it is raised with every assignment.
                NotifyOfPropertyChange( nameof(HasSubTitle) );
            }
        }

        private string _toolTip;

        public string ToolTip
        {
            get => _toolTip;
            set => Set( ref _toolTip, value );
        }

        public bool HasSubTitle => !SubTitle.IsNullOrEmpty();
        
        private bool _isSelected;

        public bool IsSelected
        {
            get => _isSelected;
            set
            {
                // False is ignored and true on an already selected item does nothing, so a binding
                // can never clear the selection.
                if(value && !_isSelected)
                {
                    Set( ref _isSelected, value );
                }
            }
        }

        /// <summary>
        /// Writes the field directly and always raises IsSelected, even when it was already false.
        /// </summary>
        public void Unselect()
        {
            _isSelected = false;
            NotifyOfPropertyChange( nameof(IsSelected) );
        }
    }
}
