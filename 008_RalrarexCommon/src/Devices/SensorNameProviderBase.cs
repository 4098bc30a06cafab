using System;
using System.Collections.Specialized;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.Services.Names;

namespace Ralrarex.Common.Devices
{
    /// <summary>
    /// Offers a sensor's application-specific tag as one of its names, kept up to date while the
    /// tag variable changes. Derived providers bind the tag variable of their kind of sensor.
    /// </summary>
    public abstract class SensorNameProviderBase : IProvideDeviceNames
    {
        private const string ApplicationSpecificTagName = NameConstants.NameIdPrefix + "APPLICATION_SPECIFIC_TAG";

        protected readonly ISensor _sensor;
        protected readonly object _lockObject = new object();
        protected ISensorVariable<string> _applicationSpecificTagVariable;

        protected SensorNameProviderBase(ISensor sensor)
        {
            _sensor = sensor;
            _sensor.SensorDisposingEvent += Sensor_SensorDisposingEvent;
        }

        public event EventHandler<ProvidedNamesChangedEventArgs> ProvidedNamesChanged;
        public event EventHandler Disposed;

        public IDevice Device => _sensor;
        public StringDictionary Names { get; } = new StringDictionary();

        protected abstract void Sensor_SensorDisposingEvent(object sender, EventArgs e);

        protected void InvokeDisposeEvent()
        {
            Disposed?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// An empty or missing tag is no name.
        /// </summary>
        protected void InitializeApplicationSpecificTag()
        {
            var tag = _applicationSpecificTagVariable?.Value;
            if (string.IsNullOrEmpty(tag))
            {
                Names.Remove(ApplicationSpecificTagName);
            }
            else
            {
                Names[ApplicationSpecificTagName] = tag;
            }

            ProvidedNamesChanged?.Invoke(this, new ProvidedNamesChangedEventArgs());
        }

        protected void ApplicationSpecificTagVariable_ValueChanged(object sender, ValueChangedEventArgs e)
        {
            InitializeApplicationSpecificTag();
        }
    }
}
