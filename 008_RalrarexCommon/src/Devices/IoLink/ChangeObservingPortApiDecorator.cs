/*
 * Wraps a port so that parameter traffic can be watched. Process data, state and events pass
 * straight through to the wrapped port. Each parameter read or write goes to the port first, and
 * only then does every registered observer get the index, subindex and bytes. The observer list is
 * guarded by a lock, but notifications run over a copy taken under it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrarex.Common.PluginInterfaces.IoLinkMaster;

namespace Ralrarex.Common.Devices.IoLink
{
    /// <summary>
    /// Passes every call to the wrapped port and tells the observers of each parameter read and
    /// write, after the port has done it.
    /// </summary>
    public sealed class ChangeObservingPortApiDecorator : IPortApi, IDisposable
    {
        private readonly IPortApi _portApi;
        private readonly List<IVariableChangeObserver> _observers = new List<IVariableChangeObserver>();

        public ChangeObservingPortApiDecorator(IPortApi portApi)
        {
            _portApi = portApi ?? throw new ArgumentNullException(nameof(portApi));
        }

        /// <summary>
        /// The add and remove accessors forward handlers to the wrapped port, so subscriptions are
        /// held there rather than on this wrapper.
        /// </summary>
        public event EventHandler<StateChangedEventArgs> StateChanged
        {
            add => _portApi.StateChanged += value;
            remove => _portApi.StateChanged -= value;
        }

        public event EventHandler<ProcessDataChangedEventArgs> ProcessDataChanged
        {
            add => _portApi.ProcessDataChanged += value;
            remove => _portApi.ProcessDataChanged -= value;
        }

        public int PortIndex => _portApi.PortIndex;
        public Mode Mode => _portApi.Mode;
        public OperationalState OperationalState => _portApi.OperationalState;

        public void AddObserver(IVariableChangeObserver observer)
        {
            lock (_observers)
            {
                _observers.Add(observer);
            }
        }

        public void RemoveObserver(IVariableChangeObserver observer)
        {
            lock (_observers)
            {
                _observers.Remove(observer);
            }
        }

        /// <summary>
        /// Dispose only empties the observer list; the wrapped port is not disposed.
        /// </summary>
        public void Dispose()
        {
            lock (_observers)
            {
                _observers.Clear();
            }
        }

        public ProcessData GetProcessDataIn() => _portApi.GetProcessDataIn();

        public ProcessData GetProcessDataOut() => _portApi.GetProcessDataOut();

        public void SetProcessDataOut(byte[] data) => _portApi.SetProcessDataOut(data);

        /// <summary>
        /// A read that throws reaches no observer. Observers get the same array that is returned to
        /// the caller.
        /// </summary>
        public byte[] ReadParameter(int index, int subIndex, int size)
        {
            var value = _portApi.ReadParameter(index, subIndex, size);
            foreach (var observer in GetObservers())
            {
                observer.OnRead(index, subIndex, value);
            }

            return value;
        }

        /// <summary>
        /// A write the port refuses throws before any observer hears of it.
        /// </summary>
        public void WriteParameter(int index, int subIndex, byte[] value)
        {
            _portApi.WriteParameter(index, subIndex, value);
            foreach (var observer in GetObservers())
            {
                observer.OnWrite(index, subIndex, value);
            }
        }

        /// <summary>
        /// The copy lets callbacks run outside the lock, so an observer may add or remove observers
        /// during its callback without changing the list being enumerated. An observer removed
        /// meanwhile still gets the notification already under way.
        /// </summary>
        private List<IVariableChangeObserver> GetObservers()
        {
            lock (_observers)
            {
                return _observers.ToList();
            }
        }
    }
}
