/*
 * Builds the state-over-time charts for one output, with up to three binary line charts, one for
 * each SSC state signal, shown only while the output function parameter marks that state active.
 * InitializeDeviceDocComponents creates the chart areas, and AddValueOverTimeGraphsToCharts then
 * creates a data source per active state and attaches it as the chart's graph. UpdateActiveCharts
 * runs dispose, clear, create-charts and create-sources in that order under a lock. A rebuild
 * happens on activation or on an output function change, and only when the wanted set of charts
 * differs from the existing set. An output mode change only flips the inversion of existing data
 * sources; subclasses supply the title prefix and both parameters.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals;
using Ralrarex.Common.SensorPlugin.TitleTemplates;
using Ralrarex.Plugins.Sensors.EBxxx.Parameter;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.ChartArea.Charts.DataSources.OverTime;
using Ralrarex.Visuals.ChartArea.Components;
using Ralrarex.Visuals.ChartArea.Types.Interfaces;
using Ralrarex.Visuals.SensorPlugin;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.SscState;

namespace Ralrarex.Plugins.Sensors.EBxxx.Docs.Bases
{
    public abstract class InputOutputDocViewModelBase : DeviceDocBaseViewModel<EBxxxDeviceModelBase>
    {
        protected bool IsMonitoringDoc;
        private readonly IChartAreaFactory _chartAreaFactory;
        /// <summary>
        /// Serializes UpdateActiveCharts so the dispose/clear/create steps of two rebuilds cannot
        /// interleave.
        /// </summary>
        private readonly object _chartInstancesLock = new object();
        /// <summary>
        /// Each chart field is paired with its data source; a null chart means that state is not
        /// shown, and the data source may outlive its chart after a rebuild.
        /// </summary>
        private IBinaryLineOverTimeChartAreaViewModel _ssc1BinaryChart;
        private OverTimeDataSource _ssc1BinaryDataSource;

        private IBinaryLineOverTimeChartAreaViewModel _ssc2BinaryChart;
        private OverTimeDataSource _ssc2BinaryDataSource;

        private IBinaryLineOverTimeChartAreaViewModel _ssc3BinaryChart;
        private OverTimeDataSource _ssc3BinaryDataSource;

        protected InputOutputDocViewModelBase(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory)
            : base(deviceModelManager)
        {
            _chartAreaFactory = chartAreaFactory;
        }

        protected abstract string ChartPrefix { get; }

        protected abstract OutputFunctionParameterBase OutputFunctionParameter { get; }

        /// <summary>
        /// A missing parameter (for example no device model yet) counts as inactive, so no chart is
        /// requested.
        /// </summary>
        private bool Ssc1ChartShouldBeActive => OutputFunctionParameter?.IsStateActive(OutputFunctionParameterBase.States.Ssc1State) ?? false;
        private bool Ssc2ChartShouldBeActive => OutputFunctionParameter?.IsStateActive(OutputFunctionParameterBase.States.Ssc2State) ?? false;
        private bool Ssc3ChartShouldBeActive => OutputFunctionParameter?.IsStateActive(OutputFunctionParameterBase.States.Ssc3State) ?? false;
        /// <summary>
        /// Only the chart field decides "is active"; RemoveCharts nulls all three, so after a
        /// rebuild these reflect only the charts just created.
        /// </summary>
        private bool Ssc1ChartIsActive => _ssc1BinaryChart != null;
        private bool Ssc2ChartIsActive => _ssc2BinaryChart != null;
        private bool Ssc3ChartIsActive => _ssc3BinaryChart != null;
        protected abstract OutputModeParameterBase OutputModeParameter { get; }

        public override int SortingIndex => 2;

        protected override void ActivateContent()
        {
            // Rebuild only on a mismatch: e.g. the function parameter marks Ssc1 and Ssc2 active
            // but only the Ssc1 chart exists, so ChartIsActiveButNotInitialized is true and all
            // charts are rebuilt; when the sets match, existing charts are kept.
            if (ChartIsActiveButNotInitialized() || ChartIsNotActiveButInitialized())
            {
                UpdateActiveCharts();
            }

            // Handlers added here are removed in DeactivateContent; the parameter getters are
            // re-read each time, so both calls must see the same parameter instances.
            if (OutputFunctionParameter != null)
            {
                OutputFunctionParameter.ValueChanged += OutputFunctionParameterValueChanged;
            }

            if (OutputModeParameter != null)
            {
                OutputModeParameter.ValueChanged += OutputModeParameterValueChanged;
            }

            // Applies the current output mode to data sources that survived without a rebuild,
            // since their inversion may be stale.
            InvertDataSources();

            base.ActivateContent();
        }

        /// <summary>
        /// Must run after InitializeDeviceDocComponents, because each Create method attaches its
        /// graph only when the matching chart field is already set.
        /// </summary>
        protected override void AddValueOverTimeGraphsToCharts()
        {
            if (Ssc1ChartShouldBeActive)
            {
                CreateSsc1SignalDataSource();
            }

            if (Ssc2ChartShouldBeActive)
            {
                CreateSsc2SignalDataSource();
            }

            if (Ssc3ChartShouldBeActive)
            {
                CreateSsc3SignalDataSource();
            }
        }

        protected override void DeactivateContent()
        {
            if (OutputFunctionParameter != null)
            {
                OutputFunctionParameter.ValueChanged -= OutputFunctionParameterValueChanged;
            }

            if (OutputModeParameter != null)
            {
                OutputModeParameter.ValueChanged -= OutputModeParameterValueChanged;
            }

            base.DeactivateContent();
        }

        /// <summary>
        /// Adds charts in Ssc1, Ssc2, Ssc3 order, skipping states the output function does not mark
        /// active.
        /// </summary>
        protected override void InitializeDeviceDocComponents()
        {
            if (Ssc1ChartShouldBeActive)
            {
                AddSsc1BinarySignalChart();
            }

            if (Ssc2ChartShouldBeActive)
            {
                AddSsc2BinarySignalChart();
            }

            if (Ssc3ChartShouldBeActive)
            {
                AddSsc3BinarySignalChart();
            }
        }

        protected void CreateSsc1SignalDataSource()
        {
            var signal = DeviceModel.GetSignal<Ssc1StateSignal>();
            // Inversion is read from the output mode parameter at creation time; a missing mode
            // parameter means not inverted.
            _ssc1BinaryDataSource = new OverTimeDataSource(signal, 1d);
            _ssc1BinaryDataSource.InvertSignalState = OutputModeParameter?.IsStateActive(OutputModeParameterBase.States.Inverted) ?? false;

            // The null-conditional call leaves the data source unattached when no Ssc1 chart
            // exists.
            _ssc1BinaryChart?.SetGraph("SSC 1", _ssc1BinaryDataSource, SignalColors.AlertColor);
        }

        protected void CreateSsc2SignalDataSource()
        {
            var signal = DeviceModel.GetSignal<Ssc2StateSignal>();
            _ssc2BinaryDataSource = new OverTimeDataSource(signal, 1d);
            _ssc2BinaryDataSource.InvertSignalState = OutputModeParameter?.IsStateActive(OutputModeParameterBase.States.Inverted) ?? false;

            _ssc2BinaryChart?.SetGraph("SSC 2", _ssc2BinaryDataSource, SignalColors.AlertColor);
        }

        protected void CreateSsc3SignalDataSource()
        {
            var signal = DeviceModel.GetSignal<Ssc3StateSignal>();
            _ssc3BinaryDataSource = new OverTimeDataSource(signal, 1d);
            _ssc3BinaryDataSource.InvertSignalState = OutputModeParameter?.IsStateActive(OutputModeParameterBase.States.Inverted) ?? false;

            _ssc3BinaryChart?.SetGraph("SSC 3", _ssc3BinaryDataSource, SignalColors.AlertColor);
        }

        /// <summary>
        /// A mode change never adds or removes charts; it only updates inversion on existing data
        /// sources.
        /// </summary>
        private void OutputModeParameterValueChanged(object sender, ValueChangedEventArgs<object> e)
        {
            InvertDataSources();
        }

        private void InvertDataSources()
        {
            // Both checks are needed: a data source from an earlier rebuild can remain after its
            // chart was removed, and only sources backing a live chart are updated.
            if (Ssc1ChartIsActive && _ssc1BinaryDataSource != null)
            {
                _ssc1BinaryDataSource.InvertSignalState = OutputModeParameter?.IsStateActive(OutputModeParameterBase.States.Inverted) ?? false;
            }

            if (Ssc2ChartIsActive && _ssc2BinaryDataSource != null)
            {
                _ssc2BinaryDataSource.InvertSignalState = OutputModeParameter?.IsStateActive(OutputModeParameterBase.States.Inverted) ?? false;
            }

            if (Ssc3ChartIsActive && _ssc3BinaryDataSource != null)
            {
                _ssc3BinaryDataSource.InvertSignalState = OutputModeParameter?.IsStateActive(OutputModeParameterBase.States.Inverted) ?? false;
            }
        }

        /// <summary>
        /// Calls base.ActivateContent rather than this class's ActivateContent, which would
        /// subscribe both handlers a second time; inversion is already set because the Create
        /// methods read the mode parameter.
        /// </summary>
        private void OutputFunctionParameterValueChanged(object sender, ValueChangedEventArgs<object> e)
        {
            if (ChartIsActiveButNotInitialized() || ChartIsNotActiveButInitialized())
            {
                UpdateActiveCharts();
                base.ActivateContent();
            }
        }

        /// <summary>
        /// True when any chart exists whose state the output function no longer marks active.
        /// </summary>
        private bool ChartIsNotActiveButInitialized()
        {
            return !Ssc1ChartShouldBeActive && Ssc1ChartIsActive
                   || !Ssc2ChartShouldBeActive && Ssc2ChartIsActive
                   || !Ssc3ChartShouldBeActive && Ssc3ChartIsActive;
        }

        /// <summary>
        /// True when any state is marked active but has no chart yet.
        /// </summary>
        private bool ChartIsActiveButNotInitialized()
        {
            return Ssc1ChartShouldBeActive && !Ssc1ChartIsActive
                   || Ssc2ChartShouldBeActive && !Ssc2ChartIsActive
                   || Ssc3ChartShouldBeActive && !Ssc3ChartIsActive;
        }

        /// <summary>
        /// Order matters: old components are disposed and fields cleared before new charts are
        /// made, and charts must exist before data sources so SetGraph finds them.
        /// </summary>
        private void UpdateActiveCharts()
        {
            lock (_chartInstancesLock)
            {
                DisposeDeviceDocComponents();
                RemoveCharts();
                InitializeDeviceDocComponents();
                AddValueOverTimeGraphsToCharts();
            }
        }

        private void RemoveCharts()
        {
            _ssc1BinaryChart = null;
            _ssc2BinaryChart = null;
            _ssc3BinaryChart = null;
        }

        /// <summary>
        /// Registers a new chart area titled with the subclass prefix and stores it, which makes
        /// Ssc1ChartIsActive true; the same pattern follows for Ssc2 and Ssc3.
        /// </summary>
        protected IBinaryLineOverTimeChartAreaViewModel AddSsc1BinarySignalChart()
        {
            var title = new ChartTitle(ChartPrefix + " / Speed Monitor State over Time");
            _ssc1BinaryChart = AddDeviceDocComponent<IBinaryLineOverTimeChartAreaViewModel>(_chartAreaFactory.CreateBinaryLineOverTimeChartAreaViewModel(title));
            return _ssc1BinaryChart;
        }

        protected IBinaryLineOverTimeChartAreaViewModel AddSsc2BinarySignalChart()
        {
            var title = new ChartTitle(ChartPrefix + " / Direction Monitor State over Time");
            _ssc2BinaryChart = AddDeviceDocComponent<IBinaryLineOverTimeChartAreaViewModel>(_chartAreaFactory.CreateBinaryLineOverTimeChartAreaViewModel(title));
            return _ssc2BinaryChart;
        }

        protected IBinaryLineOverTimeChartAreaViewModel AddSsc3BinarySignalChart()
        {
            var title = new ChartTitle(ChartPrefix + " / Standstill Monitor State over Time");
            _ssc3BinaryChart = AddDeviceDocComponent<IBinaryLineOverTimeChartAreaViewModel>(_chartAreaFactory.CreateBinaryLineOverTimeChartAreaViewModel(title));
            return _ssc3BinaryChart;
        }
    }
}
