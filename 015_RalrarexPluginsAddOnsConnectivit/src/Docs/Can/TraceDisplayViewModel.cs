/*
 * Collects CAN frames into a bindable list of row view models, each built by a factory that a
 * subclass passes in. Each row gets its frame, a base timestamp read from BaseTimeStampProvider
 * when the row is added, and a running sequence number. One lock guards Messages while rows are
 * added, cleared or trimmed, and while the last row is read. The two concrete subclasses only
 * choose the row type, J1939 or raw.
 */
namespace Ralrarex.Plugins.AddOns.Connectivity.Docs.Can
{
    using Ralrarex.Common.Devices.Can;
    using Ralrarex.Common.Signals;
    using Ralrarex.Common.Utils;
    using Caliburn.Micro;
    using System;
    using System.Linq;

    public abstract class TraceDisplayViewModel<T> : PropertyChangedBase, ITraceDisplayViewModel 
    {
        /// <summary>
        /// Called once per added frame with the frame, the current base timestamp and that frame's
        /// sequence number.
        /// </summary>
        private readonly Func<CanFrame, ulong, int, T> _viewModelFactory;
        private readonly object _messageBufferLock = new();
        /// <summary>
        /// Next sequence number to hand out. It carries over between AddFrames calls and only Clear
        /// resets it, so trimming old rows does not renumber new ones.
        /// </summary>
        private int _index;
        private T _selectedItem;

        protected TraceDisplayViewModel(Func<CanFrame, ulong, int, T> viewModelFactory)
        {
            _viewModelFactory = viewModelFactory;
        }

        public BindableCollection<T> Messages { get; set; } = new();
        
        public T SelectedItem
        {
            get => _selectedItem;
            set => Set(ref _selectedItem, value);
        }

        /// <summary>
        /// AddFrames calls this once for each frame it adds, so it must be set before any non-empty
        /// batch arrives.
        /// </summary>
        public Func<ulong> BaseTimeStampProvider { get; set; }

        public void ScrollToBottom()
        {
            T lastSample;
            bool hasItems;
            
            lock (_messageBufferLock)
            {
                // Both reads happen under one lock so they see the same state; hasItems is kept
                // apart because LastOrDefault alone cannot tell an empty list from a
                // default-valued last row.
                hasItems = Messages.Any();
                lastSample = Messages.LastOrDefault();
            }
            
            if (hasItems)
            {
                SelectedItem = lastSample;
            }
        }

        public void AddFrames(System.Collections.Generic.IList<Sample<CanFrame>> frames)
        {
            // An empty batch returns without taking the lock or moving the sequence counter.
            if (frames.None())
            {
                return;
            }

            lock (_messageBufferLock)
            {
                // Sequence numbers follow the batch order: with _index at 10 and three frames, the
                // rows get 10, 11 and 12, and _index then becomes 13.
                Messages.AddRange(frames.Select((sample, i) => _viewModelFactory(sample.Value, BaseTimeStampProvider(), _index + i)));
            }

            _index += frames.Count;
        }

        public void Clear()
        {
            _index = 0;
            
            lock (_messageBufferLock)
            {
                Messages.Clear();
            }
        }

        public void RemoveOldMessages(int messageCountLimit)
        {
            lock (_messageBufferLock)
            {
                if (Messages.Count <= messageCountLimit)
                {
                    return;
                }

                // if we have twice more messages than the limit we can get rid of the surplus faster by rebuilding the collection
                if (Messages.Count > messageCountLimit * 2)
                {
                    // With a limit of 100 and 250 rows, the newest 100 are copied out before
                    // Clear, then added back in their original order.
                    var leftMessages = Messages.TakeLast(messageCountLimit).ToArray();
                    Messages.Clear();
                    Messages.AddRange(leftMessages);
                    return;
                }

                // Between the limit and twice the limit, the oldest surplus is removed in place:
                // with a limit of 100 and 150 rows, the first 50 go.
                Messages.RemoveRange(Messages.Take(Messages.Count - messageCountLimit).ToArray());
            }
        }
    }

    public class TraceJ1939DisplayViewModel : TraceDisplayViewModel<J1939CanMessageViewModel>
    {
        public TraceJ1939DisplayViewModel() : base((frame, ts, i) => new J1939CanMessageViewModel(frame, ts, i))
        {
        }
    }

    public class TraceRawDisplayViewModel : TraceDisplayViewModel<CanMessageViewModel>
    {
        public TraceRawDisplayViewModel() : base((frame, ts, i) => new CanMessageViewModel(frame, ts, i))
        {
        }
    }
}
