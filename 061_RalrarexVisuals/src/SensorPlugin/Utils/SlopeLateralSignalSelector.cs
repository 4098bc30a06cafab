/*
 * Picks the lateral slope signal to show from a device model: SlopeLateral32Signal when active,
 * otherwise SlopeLateral16Signal when active, otherwise a null selection. Only the signals the
 * model reports are registered with a wrapped PrioritizedActiveSignalSelector. That selector does
 * the choosing and raises the change event, and the properties here pass its values through.
 */
using System;
using System.Collections.Generic;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Inclinometer;

namespace Ralrarex.Visuals.SensorPlugin.Utils
{
    public class SlopeLateralSignalSelector : ISignalSelector<INumericSignal>, IDisposable
    {
        private readonly PrioritizedActiveSignalSelector<INumericSignal> _wrappedSignalSelector;

        public event EventHandler SelectedSignalChanged
        {
            add => _wrappedSignalSelector.SelectedSignalChanged += value;
            remove => _wrappedSignalSelector.SelectedSignalChanged -= value;
        }

        public ISignalSelection<INumericSignal> SelectedSignal => _wrappedSignalSelector.SelectedSignal;

        public IEnumerable<ISignalSelection<INumericSignal>> Signals => _wrappedSignalSelector.Signals;

        public SlopeLateralSignalSelector(IDeviceModel deviceModel)
        {
            _wrappedSignalSelector = new PrioritizedActiveSignalSelector<INumericSignal>();
            // The fallback is set before any signal is added, so SelectedSignal already holds the
            // null selection when the model has neither signal.
            _wrappedSignalSelector.SetFallback(new NullSignalSelection<INumericSignal>());

            if (deviceModel.HasSignal<SlopeLateral32Signal>())
                _wrappedSignalSelector.AddSignal(deviceModel.GetSignal<SlopeLateral32Signal>(), 1);

            if (deviceModel.HasSignal<SlopeLateral16Signal>())
                _wrappedSignalSelector.AddSignal(deviceModel.GetSignal<SlopeLateral16Signal>(), 2);
        }

        public void Dispose()
        {
            _wrappedSignalSelector?.Dispose();
        }
    }
}
