/*
 * Batches list changes into one Reset notification. AddRange and RemoveRange edit the inner Items
 * list directly, so no per-item events fire, and then raise Count, indexer and Reset notices.
 * Between CollectionChangeBegin and CollectionChangeEnd, the two overrides hold back every notice,
 * and the outermost End raises a single Reset if any collection change was held back.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;

namespace Ralrarex.Common.Utils
{
    /// <summary>
    /// An observable collection that adds or removes many items with a single Reset notification
    /// instead of one notification per item.
    /// </summary>
    public class RangeObservableCollection<T> : ObservableCollection<T>
    {
        public void AddRange(IEnumerable<T> items)
        {
            foreach (var item in items)
            {
                Items.Add(item);
            }

            RaiseReset();
        }

        public void RemoveRange(IEnumerable<T> items)
        {
            // Copied first so that passing this collection itself does not change the list while
            // it is enumerated; items that are not present are skipped.
            foreach (var item in new List<T>(items))
            {
                Items.Remove(item);
            }

            RaiseReset();
        }

        private int _changeDepth;
        private bool _changedMeanwhile;

        /// <summary>
        /// Holds back change notifications until the matching CollectionChangeEnd, which then raises
        /// one Reset if anything changed.
        /// </summary>
        public void CollectionChangeBegin()
        {
            _changeDepth++;
        }

        public void CollectionChangeEnd()
        {
            // Nested Begin calls need as many Ends, and an End without a Begin is ignored. For
            // example, Begin, Begin, End still holds notices back.
            if (_changeDepth > 0 && --_changeDepth == 0 && _changedMeanwhile)
            {
                _changedMeanwhile = false;
                RaiseReset();
            }
        }

        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            if (_changeDepth > 0)
            {
                _changedMeanwhile = true;
                return;
            }

            base.OnCollectionChanged(e);
        }

        protected override void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            if (_changeDepth > 0)
            {
                // Property notices are dropped without marking a change, because the Reset raised
                // at the end sends Count and Item[] again.
                return;
            }

            base.OnPropertyChanged(e);
        }

        private void RaiseReset()
        {
            OnPropertyChanged(new PropertyChangedEventArgs(nameof(Count)));
            OnPropertyChanged(new PropertyChangedEventArgs("Item[]"));
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }
    }
}
