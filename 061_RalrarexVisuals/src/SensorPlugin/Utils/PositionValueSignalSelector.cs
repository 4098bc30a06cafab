/*
 * Chooses which position signal of a device model to show: the position value signal when active,
 * else the channel signal when active, else a null selection. A PrioritizedActiveSignalSelector
 * built in the constructor does all the choosing. This class only registers the signals the model
 * has and forwards that selector's selection, signal list and change event.
 */
using System;
using System.Collections.Generic;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Encoder;

namespace Ralrarex.Visuals.SensorPlugin.Utils
{
    public class PositionValueSignalSelector : ISignalSelector<INumericSignal>, IDisposable
    {
        private readonly PrioritizedActiveSignalSelector<INumericSignal> _wrappedSignalSelector;

        public event EventHandler SelectedSignalChanged
        {
            // Handlers are attached to the wrapped selector itself, so the sender they receive is
            // that selector, not this object.
            add => _wrappedSignalSelector.SelectedSignalChanged += value;
            remove => _wrappedSignalSelector.SelectedSignalChanged -= value;
        }

        public ISignalSelection<INumericSignal> SelectedSignal => _wrappedSignalSelector.SelectedSignal;

        public IEnumerable<ISignalSelection<INumericSignal>> Signals => _wrappedSignalSelector.Signals;

        public PositionValueSignalSelector(IDeviceModel deviceModel)
        {
            _wrappedSignalSelector = new PrioritizedActiveSignalSelector<INumericSignal>();
            _wrappedSignalSelector.SetFallback(new NullSignalSelection<INumericSignal>());

            if (deviceModel.HasSignal<IPositionValueSignal>())
                _wrappedSignalSelector.AddSignal(deviceModel.GetSignal<IPositionValueSignal>(), 1);

            if (deviceModel.HasSignal<IPositionValueChannelSignal>())
                _wrappedSignalSelector.AddSignal(deviceModel.GetSignal<IPositionValueChannelSignal>(), 2);
        }


        public void Dispose()
        {
            _wrappedSignalSelector?.Dispose();
        }
    }
}
