using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Disposables;
using System.Reactive.Subjects;

namespace Ralrarex.Common.Tracing
{
    /// <summary>
    /// Keeps the last events of its sources, at most its buffer size, and hands each new one to its
    /// observers, while it runs.
    /// </summary>
    public sealed class Trace<TEvent> : ITrace<TEvent> where TEvent : class
    {
        private readonly object _lock = new object();
        private readonly int _bufferSize;
        private readonly Queue<TEvent> _events = new Queue<TEvent>();
        private readonly Subject<TEvent> _subject = new Subject<TEvent>();
        private readonly IDisposable _subscriptions;

        public Trace(int bufferSize, IEnumerable<IObservable<TEvent>> sources)
        {
            _bufferSize = bufferSize;
            Running = true;
            _subscriptions = new CompositeDisposable(sources.Select(source => source.Subscribe(Add)));
        }

        public int Count
        {
            get
            {
                lock (_lock)
                {
                    return _events.Count;
                }
            }
        }

        public bool Running { get; private set; }

        /// <summary>
        /// The first event the trace took.
        /// </summary>
        public TEvent FirstEvent { get; private set; }

        public List<TEvent> GetHistory()
        {
            lock (_lock)
            {
                return _events.ToList();
            }
        }

        public IDisposable Subscribe(IObserver<TEvent> observer) => _subject.Subscribe(observer);

        /// <summary>
        /// The events kept so far and a subscription to the later ones, with none lost or repeated
        /// between them.
        /// </summary>
        public (List<TEvent>, IDisposable) GetHistoryAndSubscribe(Func<IObservable<TEvent>, IDisposable> subscribeFunc)
        {
            lock (_lock)
            {
                return (_events.ToList(), subscribeFunc(_subject));
            }
        }

        public void Stop()
        {
            Running = false;
            _subscriptions.Dispose();
        }

        public void Dispose()
        {
            Stop();
            _subject.OnCompleted();
            _subject.Dispose();
        }

        private void Add(TEvent traceEvent)
        {
            lock (_lock)
            {
                if (!Running)
                {
                    return;
                }

                FirstEvent ??= traceEvent;
                _events.Enqueue(traceEvent);
                if (_events.Count > _bufferSize)
                {
                    _events.Dequeue();
                }

                _subject.OnNext(traceEvent);
            }
        }
    }
}
