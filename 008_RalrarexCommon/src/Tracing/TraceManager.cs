/*
 * Keeps at most one trace for each context object, matched by the context's equality, with every
 * access locked on the dictionary. Creating a trace for a context that already has one disposes
 * the older trace, which stops it and completes its observers. RemoveTrace and Dispose dispose
 * their traces in the same way.
 */
using System;
using System.Collections.Generic;

namespace Ralrarex.Common.Tracing
{
    /// <summary>
    /// The program's traces, one per context (a CAN channel, a signal); a new trace of a context
    /// replaces its older one.
    /// </summary>
    public sealed class TraceManager : ITraceManager
    {
        private readonly Dictionary<object, ITrace> _traces = new Dictionary<object, ITrace>();

        public ITrace<TEvent> CreateTrace<TEvent>(int bufferSize, object context, params IObservable<TEvent>[] observable) where TEvent : class
        {
            // The trace subscribes to its sources in its own constructor, outside the lock, so it
            // can take events before it is stored.
            var trace = new Trace<TEvent>(bufferSize, observable);
            lock (_traces)
            {
                if (_traces.Remove(context, out var older))
                {
                    older.Dispose();
                }

                _traces[context] = trace;
            }

            return trace;
        }

        public ITrace<TEvent> GetTrace<TEvent>(object context)
        {
            lock (_traces)
            {
                // This returns null when the context is unknown or when its trace has a different
                // event type.
                return _traces.TryGetValue(context, out var trace) ? trace as ITrace<TEvent> : null;
            }
        }

        public void RemoveTrace(object context)
        {
            lock (_traces)
            {
                if (_traces.Remove(context, out var trace))
                {
                    trace.Dispose();
                }
            }
        }

        public bool TraceExists(object context)
        {
            lock (_traces)
            {
                return _traces.ContainsKey(context);
            }
        }

        public void Dispose()
        {
            lock (_traces)
            {
                // Each trace is disposed while the lock is held, and the dictionary is then
                // emptied.
                foreach (var trace in _traces.Values)
                {
                    trace.Dispose();
                }

                _traces.Clear();
            }
        }
    }
}
