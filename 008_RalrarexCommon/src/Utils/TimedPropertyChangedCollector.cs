using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;

namespace Ralrarex.Common.Utils
{
    /// <summary>
    /// Collects the property changes of many items and raises one PropertyChanged per interval
    /// when any of them changed. An interval of 0 forwards every change at once.
    /// </summary>
    public sealed class TimedPropertyChangedCollector : IDisposable
    {
        private readonly List<INotifyPropertyChanged> _items = new List<INotifyPropertyChanged>();
        private readonly object _lock = new object();
        private ulong _intervalMs;
        private bool _isStarted;
        private int _hasChanges;
        private System.Threading.Timer _timer;

        public TimedPropertyChangedCollector(ulong intervalMs)
        {
            _intervalMs = intervalMs;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public void AddItem(INotifyPropertyChanged item)
        {
            lock (_lock)
            {
                _items.Add(item);
                item.PropertyChanged += Item_PropertyChanged;
            }
        }

        public void Clear()
        {
            lock (_lock)
            {
                _items.ForEach(i => i.PropertyChanged -= Item_PropertyChanged);
                _items.Clear();
            }
        }

        public void ChangeInterval(ulong intervalMs)
        {
            _intervalMs = intervalMs;
            if (_isStarted)
            {
                Stop();
                Start();
            }
        }

        public void Start()
        {
            _isStarted = true;
            if (_intervalMs > 0)
            {
                var period = TimeSpan.FromMilliseconds(_intervalMs);
                _timer = new System.Threading.Timer(_ => RaiseIfChanged(), null, period, period);
            }
        }

        public void Stop()
        {
            _isStarted = false;
            _timer?.Dispose();
            _timer = null;
        }

        public void Dispose()
        {
            Stop();
            Clear();
        }

        private void Item_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (!_isStarted)
            {
                return;
            }

            if (_intervalMs == 0)
            {
                PropertyChanged?.Invoke(this, e);
                return;
            }

            Interlocked.Exchange(ref _hasChanges, 1);
        }

        private void RaiseIfChanged()
        {
            if (Interlocked.Exchange(ref _hasChanges, 0) == 1)
            {
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(string.Empty));
            }
        }
    }
}
