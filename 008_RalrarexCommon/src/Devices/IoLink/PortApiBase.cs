using System;
using Ralrarex.Common.Logging;
using Ralrarex.Common.PluginInterfaces.IoLinkMaster;

namespace Ralrarex.Common.Devices.IoLink
{
    /// <summary>
    /// Base of the master plugins' port APIs: raises the state and process data events, and when a
    /// device becomes operational reads its identity from the direct parameter page, sizes the
    /// process data from it and hands it to SetDeviceOperational.
    /// </summary>
    public abstract class PortApiBase : IPortApi
    {
        protected static readonly ILogger Logger = Logger<PortApiBase>.Create();

        private readonly object _lockObject = new object();

        public event EventHandler<StateChangedEventArgs> StateChanged;
        public event EventHandler<ProcessDataChangedEventArgs> ProcessDataChanged;

        /// <summary>
        /// Single-port masters do not override it; their one port is port 1.
        /// </summary>
        public virtual int PortIndex => 1;
        public Mode Mode { get; protected set; }
        public abstract OperationalState OperationalState { get; protected set; }

        /// <summary>
        /// The device last seen operational on this port; null before.
        /// </summary>
        public DeviceInfo DeviceInfo { get; private set; }

        /// <summary>
        /// 32 bytes, the most IO-Link process data, until the device reports its sizes.
        /// </summary>
        protected int PdiByteCount { get; private set; } = 32;
        protected int PdoByteCount { get; private set; } = 32;

        /// <summary>
        /// Guards the device info read against the plugin's own calls on the master.
        /// </summary>
        protected virtual object LockObject => _lockObject;

        public abstract ProcessData GetProcessDataIn();
        public abstract ProcessData GetProcessDataOut();
        public abstract void SetProcessDataOut(byte[] data);
        public abstract byte[] ReadParameter(int index, int subIndex, int size);
        public abstract void WriteParameter(int index, int subIndex, byte[] value);

        protected abstract void SetDeviceOperational(DeviceInfo deviceInfo);

        /// <summary>
        /// Called by the plugin when the master reports another state; returns the state to store.
        /// </summary>
        public OperationalState UpdateState(OperationalState newState)
        {
            var oldState = OperationalState;
            if (IsOperational(newState))
            {
                lock (LockObject)
                {
                    DeviceInfo = DeviceInfoReader.Read(this);
                }

                PdiByteCount = DeviceInfo.PdiByteCount;
                PdoByteCount = DeviceInfo.PdoByteCount;
                SetDeviceOperational(DeviceInfo);
            }

            StateChanged?.Invoke(this, new StateChangedEventArgs(oldState, newState));
            return newState;
        }

        public void UpdateProcessData(byte[] data, bool isValid, DateTime? timeStamp = null)
        {
            ProcessDataChanged?.Invoke(this, new ProcessDataChangedEventArgs(new ProcessData(data, isValid), timeStamp));
        }

        /// <summary>
        /// The masters name the operate state of a port in different ways.
        /// </summary>
        public static bool IsOperational(OperationalState state)
        {
            return state == OperationalState.Operate || state == OperationalState.Operational || state == OperationalState.PortStateOperate
                   || state == OperationalState.Running;
        }
    }
}
