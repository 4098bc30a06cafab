/*
 * Picks the longitudinal slope signal to show for a device model. SlopeLongitudinal32Signal takes
 * precedence over SlopeLongitudinal16Signal, and a null selection stands in when neither is active
 * or present. A PrioritizedActiveSignalSelector held inside does the ranking and raises the change
 * event, and this class exposes its selection, signal list and event unchanged.
 */
using System;
using System.Collections.Generic;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Inclinometer;

namespace Ralrarex.Visuals.SensorPlugin.Utils
{
    public class SlopeLongitudinalSignalSelector : ISignalSelector<INumericSignal>, IDisposable
    {
        private readonly PrioritizedActiveSignalSelector<INumericSignal> _wrappedSignalSelector;

        public event EventHandler SelectedSignalChanged
        {
            add => _wrappedSignalSelector.SelectedSignalChanged += value;
            remove => _wrappedSignalSelector.SelectedSignalChanged -= value;
        }

        public ISignalSelection<INumericSignal> SelectedSignal => _wrappedSignalSelector.SelectedSignal;

        public IEnumerable<ISignalSelection<INumericSignal>> Signals => _wrappedSignalSelector.Signals;

        public SlopeLongitudinalSignalSelector(IDeviceModel deviceModel)
        {
            _wrappedSignalSelector = new PrioritizedActiveSignalSelector<INumericSignal>();
            _wrappedSignalSelector.SetFallback(new NullSignalSelection<INumericSignal>());

            // When SlopeLongitudinal32Signal becomes inactive, the wrapped selector switches to
            // the 16 signal and raises SelectedSignalChanged, then switches back when the 32
            // signal is active again.
            if (deviceModel.HasSignal<SlopeLongitudinal32Signal>())
                _wrappedSignalSelector.AddSignal(deviceModel.GetSignal<SlopeLongitudinal32Signal>(), 1);

            if (deviceModel.HasSignal<SlopeLongitudinal16Signal>())
                _wrappedSignalSelector.AddSignal(deviceModel.GetSignal<SlopeLongitudinal16Signal>(), 2);
        }


        public void Dispose()
        {
            _wrappedSignalSelector?.Dispose();
        }
    }
}
