/*
 * Shows SSC 1 and SSC 4 state-over-time binary charts for an O200 device, creating each chart only
 * when a digital output source parameter routes that switching channel. Which charts exist is
 * derived from the current parameter values. It is kept in step by comparing "should be active"
 * with "is active" when the doc activates and on each ValueChanged of the output source
 * parameters. A mismatch triggers a full rebuild under a lock: dispose, recreate, then attach
 * signal graphs. The SSC 1 chart is kept alongside the SSC 4 chart, and when both exist their time
 * controls are bound to each other.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrarex.Common.SensorPlugin.DeviceLayer;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Common.SensorPlugin.TitleTemplates;
using Ralrarex.Plugins.Sensors.O200.Docs.Monitoring;
using Ralrarex.Plugins.Sensors.O200.Docs.Parametrization;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.ChartArea.Charts.DataSources.OverTime;
using Ralrarex.Visuals.ChartArea.Components;
using Ralrarex.Visuals.ChartArea.Types.Interfaces;
using Ralrarex.Visuals.SensorPlugin;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Digital.Output1;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Digital.Output2;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.SscState;

namespace Ralrarex.Plugins.Sensors.O200.Docs.Bases
{
    /// <summary>
    /// Subclasses pick monitoring or parametrization placement by setting IsMonitoringDoc, which
    /// IsAssociatedWithItem reads.
    /// </summary>
    public abstract class InputOutputDocViewModelBase : DeviceDocBaseViewModel<O200DeviceModelBase>
    {
        /// <summary>
        /// Serializes UpdateActiveCharts so one dispose-and-rebuild finishes before another begins.
        /// </summary>
        private readonly object _chartInstancesLock = new object();
        private readonly IChartAreaFactory _chartAreaFactory;

        private IDigitalOutputSourceParameter _digitalOutput2SourceParameter;
        protected IDigitalOutputSourceParameter _digitalOutputSourceParameter;
        /// <summary>
        /// Output source parameters whose ValueChanged events drive chart rebuilds;
        /// InitializeDeviceDocComponents fills it without duplicates, and it stays null when
        /// neither parameter is attached.
        /// </summary>
        private List<IDigitalOutputSourceParameter> _listeningParameters;

        protected bool IsMonitoringDoc;

        /// <summary>
        /// Null means the chart is not currently created; both IsActive properties rely on this.
        /// </summary>
        private IBinaryLineOverTimeChartAreaViewModel _ssc1BinaryChart;
        private IBinaryLineOverTimeChartAreaViewModel _ssc4BinaryChart;

        protected InputOutputDocViewModelBase(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory) : base(deviceModelManager)
        {
            _chartAreaFactory = chartAreaFactory;
        }

        public override string DisplayName => DocTitles.InputOutput;

        /// <summary>
        /// True if either output routes SSC 1, or if the SSC 4 chart already exists, so an SSC 1
        /// chart is wanted whenever an SSC 4 chart is present.
        /// </summary>
        private bool Ssc1BinaryChartShouldBeActive
        {
            get
            {
                // An unattached parameter counts as inactive; the cast reaches the shared
                // IsSsc1Active check.
                var digitalOutput1SourceActive = DeviceModel.IsParameterAttached<IDigitalOutput1SourceParameter>()
                     && ((IDigitalOutputSourceParameter)DeviceModel.GetParameter<IDigitalOutput1SourceParameter>())
                                                                    .IsSsc1Active();

                var digitalOutput2SourceActive = DeviceModel.IsParameterAttached<IDigitalOutput2SourceParameter>()
                     && ((IDigitalOutputSourceParameter)DeviceModel.GetParameter<IDigitalOutput2SourceParameter>())
                                                                    .IsSsc1Active();

                return digitalOutput1SourceActive || digitalOutput2SourceActive || Ssc4BinaryChartIsActive;
            }
        }

        private bool Ssc1BinaryChartIsActive => _ssc1BinaryChart != null;

        /// <summary>
        /// Depends only on the parameters, unlike the SSC 1 check. Example: output 1 routing SSC 4
        /// and output 2 routing nothing gives true here, and both charts get created.
        /// </summary>
        private bool Ssc4BinaryChartShouldBeActive
        {
            get
            {
                var digitalOutput1SourceActive = DeviceModel.IsParameterAttached<IDigitalOutput1SourceParameter>()
                     && ((IDigitalOutputSourceParameter)DeviceModel.GetParameter<IDigitalOutput1SourceParameter>())
                                                                    .IsSsc4Active();

                var digitalOutput2SourceActive = DeviceModel.IsParameterAttached<IDigitalOutput2SourceParameter>()
                     && ((IDigitalOutputSourceParameter)DeviceModel.GetParameter<IDigitalOutput2SourceParameter>())
                                                                    .IsSsc4Active();

                return digitalOutput1SourceActive || digitalOutput2SourceActive;
            }
        }

        private bool Ssc4BinaryChartIsActive => _ssc4BinaryChart != null;

        public override int SortingIndex => 3;

        /// <summary>
        /// Monitoring instances pair with the monitoring tabbed doc, all others with the
        /// parametrization one.
        /// </summary>
        public override bool IsAssociatedWithItem(IAssociableItem item)
        {
            if (!IsMonitoringDoc)
            {
                return item is ParametrizationTabbedDocViewModel;
            }

            return item is MonitoringTabbedDocViewModel;
        }

        protected override void ActivateContent()
        {
            // Parameters may have changed while the doc was inactive, so charts are reconciled
            // before content is shown.
            if (ChartIsActiveButNotInitialized() || ChartIsNotActiveButInitialized())
            {
                UpdateActiveCharts();
            }

            // Removing before adding keeps each handler subscribed once even when activation
            // repeats, and it also picks up parameters a rebuild added to the list.
            DeRegisterOnValueChangedOfListeningParameter();
            RegisterOnValueChangedOfListeningParameter();

            base.ActivateContent();
        }

        /// <summary>
        /// Unsubscribes so parameter changes no longer rebuild charts while the doc is inactive.
        /// </summary>
        protected override void DeactivateContent()
        {
            base.DeactivateContent();

            DeRegisterOnValueChangedOfListeningParameter();
        }

        /// <summary>
        /// Binds each existing chart to its SSC state signal and skips charts that were not
        /// created, so this must run after the charts are initialized.
        /// </summary>
        protected override void AddValueOverTimeGraphsToCharts()
        {
            if (Ssc1BinaryChartIsActive)
            {
                _ssc1BinaryChart.SetGraph("SSC 1",
                                          new OverTimeDataSource(DeviceModel
                                                                     .GetSignal<Ssc1StateSignal>(), 1),
                                          SignalColors.AlertColor);
            }

            if (Ssc4BinaryChartIsActive)
            {
                _ssc4BinaryChart.SetGraph("SSC 4",
                                          new OverTimeDataSource(DeviceModel
                                                                     .GetSignal<Ssc4StateSignal>(), 1),
                                          SignalColors.AlertColor);
            }
        }

        protected override void InitializeDeviceDocComponents()
        {
            // Without a device model nothing is created and both charts stay null.
            if (DeviceModel == null)
            {
                return;
            }

            if (DeviceModel.IsParameterAttached<DigitalOutput1SourceParameter>())
            {
                _digitalOutputSourceParameter = DeviceModel.GetParameter<DigitalOutput1SourceParameter>();
                // The Contains check stops repeated initialization from adding the same parameter
                // twice, which would make RegisterOnValueChangedOfListeningParameter subscribe the
                // handler twice.
                if (_listeningParameters == null)
                {
                    _listeningParameters = new List<IDigitalOutputSourceParameter> { _digitalOutputSourceParameter };
                }
                else if (!_listeningParameters.Contains(_digitalOutputSourceParameter))
                {
                    _listeningParameters.Add(_digitalOutputSourceParameter);
                }
            }

            if (DeviceModel.IsParameterAttached<DigitalOutput2SourceParameter>())
            {
                _digitalOutput2SourceParameter = DeviceModel.GetParameter<DigitalOutput2SourceParameter>();
                if (_listeningParameters == null)
                {
                    _listeningParameters = new List<IDigitalOutputSourceParameter> { _digitalOutput2SourceParameter };
                }
                else if (!_listeningParameters.Contains(_digitalOutput2SourceParameter))
                {
                    _listeningParameters.Add(_digitalOutput2SourceParameter);
                }
            }

            // The SSC 1 chart is also created for SSC 4 alone, matching the rule in
            // Ssc1BinaryChartShouldBeActive so no mismatch follows the rebuild.
            if (Ssc1BinaryChartShouldBeActive|| Ssc4BinaryChartShouldBeActive)
            {
                InitializeSsc1BinaryChart();
            }

            if (Ssc4BinaryChartShouldBeActive)
            {
                InitializeSsc4BinaryChart();
            }

            // Ties all time controls of the two charts together in both directions; this is done
            // only when both charts exist.
            if (Ssc1BinaryChartIsActive && Ssc4BinaryChartIsActive)
            {
                ChartUtils.BindFunctionOfTimeControlsReciprocal(_ssc1BinaryChart as IHaveTimeControls,
                                                                _ssc4BinaryChart as IHaveTimeControls,
                                                                TimeControls.All);
            }
        }

        /// <summary>
        /// Nulling the fields makes both IsActive properties report no charts, which the rebuild
        /// and the mismatch checks depend on.
        /// </summary>
        protected override void DisposeDeviceDocComponents()
        {
            base.DisposeDeviceDocComponents();

            _ssc1BinaryChart = null;
            _ssc4BinaryChart = null;
        }

        private void RegisterOnValueChangedOfListeningParameter()
        {
            if (_listeningParameters == null)
            {
                return;
            }

            foreach (var stateParameter in _listeningParameters)
            {
                stateParameter.ValueChanged += ListeningParameter_ValueChanged;
            }
        }

        private void DeRegisterOnValueChangedOfListeningParameter()
        {
            if (_listeningParameters == null)
            {
                return;
            }

            foreach (var stateParameter in _listeningParameters)
            {
                stateParameter.ValueChanged -= ListeningParameter_ValueChanged;
            }
        }

        /// <summary>
        /// True when a wanted chart is missing.
        /// </summary>
        private bool ChartIsActiveButNotInitialized()
        {
            return Ssc4BinaryChartShouldBeActive && !Ssc4BinaryChartIsActive ||
                   Ssc1BinaryChartShouldBeActive && !Ssc1BinaryChartIsActive;
        }

        /// <summary>
        /// True when an existing chart is no longer wanted.
        /// </summary>
        private bool ChartIsNotActiveButInitialized()
        {
            return !Ssc4BinaryChartShouldBeActive && Ssc4BinaryChartIsActive ||
                   !Ssc1BinaryChartShouldBeActive && Ssc1BinaryChartIsActive;
        }

        /// <summary>
        /// Rebuilds only on a real mismatch, so parameter changes that leave the SSC routing as it
        /// was leave the charts untouched.
        /// </summary>
        private void ListeningParameter_ValueChanged(object sender, ValueChangedEventArgs<object> e)
        {
            if (ChartIsActiveButNotInitialized() || ChartIsNotActiveButInitialized())
            {
                UpdateActiveCharts();

                // Calls the base activation directly and skips this class's override, so
                // subscriptions are not removed and re-added from inside the handler.
                base.ActivateContent();
            }
        }

        /// <summary>
        /// Order matters: disposal clears the fields, initialization recreates charts from the
        /// current parameters, and graphs are added last because they need the new chart instances.
        /// </summary>
        private void UpdateActiveCharts()
        {
            lock (_chartInstancesLock)
            {
                DisposeDeviceDocComponents();
                InitializeDeviceDocComponents();
                AddValueOverTimeGraphsToCharts();
            }
        }

        private void InitializeSsc1BinaryChart()
        {
            const string chartTitle = "SSC 1 State over Time";
            // The factory-created chart is passed through AddDeviceDocComponent, and the result is
            // kept as the current SSC 1 chart.
            _ssc1BinaryChart = AddDeviceDocComponent(_chartAreaFactory.CreateBinaryLineOverTimeChartAreaViewModel(new ChartTitle(chartTitle)));
        }

        private void InitializeSsc4BinaryChart()
        {
            const string chartTitle = "SSC 4 State over Time";
            _ssc4BinaryChart = AddDeviceDocComponent(_chartAreaFactory.CreateBinaryLineOverTimeChartAreaViewModel(new ChartTitle(chartTitle)));
        }
    }
}
