namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric
{
    /// <summary>
    /// Presents one process data item as a numeric signal backed by two objects: a numeric signal
    /// for reading and events, and a writable signal for output. Both are bound to the same sensor.
    /// </summary>
    public abstract class PdoNumericSignalDecoratorBase<T> : NumericSignalDecoratorBase, IWritableDeviceSignal<T>
    {
        #region Private Fields

        private readonly WritableSignal<T> _writableSignal;

        #endregion

        #region Ctors

        protected PdoNumericSignalDecoratorBase(NumericSignal numericSignal, WritableSignal<T> writableSignal) : base(numericSignal)
        {
            _writableSignal = writableSignal;
        }

        #endregion

        #region IDeviceAssignable

        public override void AssignDevice(Devices.ISensor sensor)
        {
            base.AssignDevice(sensor);
            _writableSignal.AssignDevice(sensor);
        }

        public override void UnAssignDevice()
        {
            base.UnAssignDevice();
            _writableSignal.UnAssignDevice();
        }

        #endregion

        #region IWritableDeviceSignal

        /// <summary>
        /// Only the writable half writes; the numeric half reports the value through Signaled.
        /// </summary>
        public void Write(T value)
        {
            _writableSignal.Write(value);
        }

        #endregion

        #region IDisposable

        public override void Dispose()
        {
            base.Dispose();
            _writableSignal.Dispose();
        }

        #endregion
    }
}
