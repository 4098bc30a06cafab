using System;
using System.Collections.Generic;
using Ralrarex.Common.MetaData;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Encoder;
using Ralrarex.Common.Utils;
using Ralrarex.Visuals.ChartArea.Components;
using Ralrarex.Visuals.SensorPlugin.Utils;

namespace Ralrarex.Plugins.Sensors.EAMxxx.Docs
{
    /// <summary>
    /// Signal selection for EAM devices that considers the current speed signal type of a devices and selects the first active one.
    /// </summary>
    public class EamSpeedSignalSelector : ISignalSelector<INumericSignal>, IDisposable
    {
        /// <summary>
        /// Turns per second is used as the unit for the signal typed as RPM speed.
        /// </summary>
        private const Unit RpmSpeedUnit = Unit.RevolutionsPerSecond;
        private const Unit StepsSpeedUnit = Unit.StepsPerSec;
        private readonly PrioritizedActiveSignalSelector<INumericSignal> _wrappedSignalSelector;

        /// <summary>
        /// Initializes a new instance of the <see cref="EamSpeedSignalSelector" /> class.
        /// </summary>
        /// <param name="deviceModel">The device model for which speed signals should be selected.</param>
        public EamSpeedSignalSelector(IDeviceModel deviceModel)
        {
            _wrappedSignalSelector = new PrioritizedActiveSignalSelector<INumericSignal>();
            // The fallback selection is used when no added signal is active; it carries only a
            // generic title, so the view falls back to Unit.None for its axis.
            _wrappedSignalSelector.SetFallback(new NullSignalSelection<INumericSignal>(new List<IMetaData>
            {
                new ChartTitleMetaData("Speed over Time"),
            }));

            if (deviceModel.HasSignal<IRpmSpeedValueSignal>())
            {
                var rpmSignalMetaData = new List<IMetaData>
                {
                    new ChartTitleMetaData("Speed (RPM) over Time"),
                    new ChartAxisYUnitMetaData(RpmSpeedUnit),
                };

                // The RPM signal has priority 1 and the steps signal priority 2, so when both are
                // active the wrapped selector decides between them by these priorities.
                _wrappedSignalSelector.AddSignal(deviceModel.GetSignal<IRpmSpeedValueSignal>(), 1, rpmSignalMetaData);
            }

            if (deviceModel.HasSignal<ISpeedValueSignal>())
            {
                var stepsSignalMetaData = new List<IMetaData>
                {
                    new ChartTitleMetaData("Speed (Steps/s) over Time"),
                    new ChartAxisYUnitMetaData(StepsSpeedUnit),
                };

                _wrappedSignalSelector.AddSignal(deviceModel.GetSignal<ISpeedValueSignal>(), 2, stepsSignalMetaData);
            }
        }

        /// <inheritdoc />
        public ISignalSelection<INumericSignal> SelectedSignal => _wrappedSignalSelector.SelectedSignal;

        /// <inheritdoc />
        public IEnumerable<ISignalSelection<INumericSignal>> Signals => _wrappedSignalSelector.Signals;

        /// <inheritdoc />
        public event EventHandler SelectedSignalChanged
        {
            // Subscriptions are forwarded to the wrapped selector, so handlers must be removed
            // through this class the same way to detach.
            add => _wrappedSignalSelector.SelectedSignalChanged += value;
            remove => _wrappedSignalSelector.SelectedSignalChanged -= value;
        }

        /// <inheritdoc />
        public void Dispose()
        {
            _wrappedSignalSelector?.Dispose();
        }
    }
}
