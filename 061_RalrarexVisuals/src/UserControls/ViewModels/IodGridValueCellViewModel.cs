/*
 * Grid cell for one data item's value that also shows the name matching the current value. The
 * constructor copies the item's read and write flags through the DataItem setter. It also turns
 * each of the item's value items into a value/text explanation entry. Content is stored and
 * returned as a string, and each assignment looks that string up with FindValueItem to refresh
 * CurrentExplanationText.
 */
using System.Collections.ObjectModel;
using Ralrarex.Common.Import.IoLink.DataItem;
using Ralrarex.Common.Utils;
using Ralrarex.Visuals.UserControls.ViewModels;

namespace Ralrarex.Visuals.UserControls.ViewModels
{
    public class IodGridValueCellViewModel : GridViewCellViewModel, IIodGridValueCellViewModel
    {
        private string _currentExplanationText;
        private DataItemBase _dataItem;
        private ObservableCollection<IodGridValueExplanationViewModel> _explanationItems = new ObservableCollection<IodGridValueExplanationViewModel>();
        private bool _isReadable;
        private bool _isWritable;

        public IodGridValueCellViewModel(DataItemBase dataItem) :
            base(null, "IodGridValueTemplate")
        {
            DataItem = dataItem;

            // fill explanations
            foreach (var singleValueBase in dataItem.ValueItems)
                ExplanationItems.Add(new IodGridValueExplanationViewModel((singleValueBase.Value).ToString(),
                    singleValueBase.Name));

            // Runs the same lookup as the Content setter, so the explanation matches whatever
            // content the base constructor stored.
            UpdateCurrentExplanation(Content?.ToString());
        }

        /// <summary>
        /// Both accessors convert to string. Assigning the number 3 therefore reads back as "3" and
        /// shows the name of the value item found for "3".
        /// </summary>
        public override object Content
        {
            get => _content?.ToString();
            set
            {
                base.Content = value?.ToString();
                UpdateCurrentExplanation(Content?.ToString());
            }
        }

        public bool IsReadable
        {
            get => _isReadable;
            set
            {
                _isReadable = value;
                NotifyOfPropertyChange(() => IsReadable);
            }
        }

        public bool IsWritable
        {
            get => _isWritable;
            set
            {
                _isWritable = value;
                NotifyOfPropertyChange(() => IsWritable);
            }
        }

        public ObservableCollection<IodGridValueExplanationViewModel> ExplanationItems
        {
            get => _explanationItems;
            set
            {
                _explanationItems = value;
                NotifyOfPropertyChange(() => ExplanationItems);
            }
        }

        public string CurrentExplanationText
        {
            get => _currentExplanationText;
            set
            {
                _currentExplanationText = value;
                NotifyOfPropertyChange(() => CurrentExplanationText);
            }
        }

        /// <summary>
        /// Computed on each read; it raises no change notification of its own.
        /// </summary>
        public bool HasExplanations => !ExplanationItems.NoneOrNull();
        /// <summary>
        /// True only when a data item exists and it has both a parent item and record info.
        /// </summary>
        public bool IsRecordItem
        {
            get
            {
                if (DataItem == null)
                    return false;

                if (DataItem.ParentItem == null)
                    return false;

                if (DataItem.RecordInfo == null)
                    return false;

                return true;
            }
        }

        public DataItemBase DataItem
        {
            get => _dataItem;
            private set
            {
                _dataItem = value;

                // A null item resets both flags to false.
                if (DataItem != null)
                {
                    IsReadable = DataItem.IsReadable;
                    IsWritable = DataItem.IsWritable;
                }
                else
                    IsReadable = IsWritable = false;

                NotifyOfPropertyChange(() => DataItem);
            }
        }

        private void UpdateCurrentExplanation(string value)
        {
            // Cleared first, so a value with no matching entry, or a missing data item, leaves no
            // stale text from an earlier value.
            CurrentExplanationText = null;
            if (DataItem == null)
                return;

            var singleValueBase = DataItem.FindValueItem(value);
            CurrentExplanationText = singleValueBase?.Name;
        }
    }
}
