/*
 * Shows the input/output chart document: a binary over-time chart for SIO 1 plus a
 * measurement-value chart. The binary chart's title and plotted signal follow the actual state of
 * the digital output 1 source parameter. That parameter is read during component initialization.
 * It is resolved again on activation and on every value change while the document is active. The
 * parameter must be fetched before the binary chart is built, because the chart title is built
 * from it.
 */
using System;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Digital;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Digital.Output1;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.State;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Quality;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.SscState;
using Ralrarex.Plugins.Sensors.OM60.Docs.Monitoring;
using Ralrarex.Plugins.Sensors.OM60.Docs.Parametrization;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.ChartArea.Charts.DataSources.OverTime;
using Ralrarex.Visuals.ChartArea.Types.Interfaces;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Visuals.HelpTip.Service;

namespace Ralrarex.Plugins.Sensors.OM60.Docs.Bases
{
    /// <summary>
    /// Abstract; subclasses supply the device-specific parts, while this base keeps the SIO chart
    /// tied to the output source parameter.
    /// </summary>
    public abstract class InputOutputDocViewModelBase : ChartDocViewModelBase
    {
        /// <summary>
        /// Stays null until InitializeDeviceDocComponents runs; UpdateSioChartTitleAndGraph checks
        /// for that.
        /// </summary>
        protected DigitalOutput1SourceParameter _digitalOutputSourceParameter;
        private IBinaryLineOverTimeChartAreaViewModel? _sioBinaryChartVm;

        public override string DisplayName => DocTitles.InputOutput;

        public override int SortingIndex => 3;

        protected InputOutputDocViewModelBase(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory, IHelpTipServiceAllocator helpTipServiceAllocator) : base(deviceModelManager, chartAreaFactory, helpTipServiceAllocator)
        {
        }

        /// <summary>
        /// A monitoring instance belongs to a monitoring tabbed document, and any other instance
        /// belongs to a parametrization tabbed document.
        /// </summary>
        public override bool IsAssociatedWithItem(Ralrarex.Common.PluginInterfaces.IAssociableItem item)
        {
            if (!_isMonitoringDoc)
            {
                return (item as ParametrizationTabbedDocViewModel) != null;
            }
            return (item as MonitoringTabbedDocViewModel) != null;
        }

        protected override void ActivateContent()
        {
            // The base activation runs first, so the chart is refreshed before value-change
            // notifications start arriving.
            base.ActivateContent();
            UpdateSioChartTitleAndGraph();
            // Subscribed only while active; DeactivateContent removes the same handler, so
            // activations and deactivations must stay paired.
            _digitalOutputSourceParameter.SubscribeValueChanged(DigitalOutputParameter_ValueChanged);
        }

        protected override void DeactivateContent()
        {
            // The handler is removed before base deactivation, so no chart update runs against
            // deactivated content.
            _digitalOutputSourceParameter.UnsubscribeValueChanged(DigitalOutputParameter_ValueChanged);
            base.DeactivateContent();
        }

        protected override void InitializeDeviceDocComponents()
        {
            // This must run before InitializeSioBinaryChart, which reads ActualStateTitle; the
            // null-forgiving operator assumes the device model has this parameter.
            _digitalOutputSourceParameter = base.DeviceModel.GetParameter<DigitalOutput1SourceParameter>()!;
            InitializeSioBinaryChart();
            InitializeMeasurementValueChart(ChartKeys.SioMeasurement);
        }

        protected override void AddValueOverTimeGraphsToCharts()
        {
            if (_sioBinaryChartVm != null)
            {
                // Plots the SSC 1 state as a starting graph; UpdateSioChartTitleAndGraph replaces
                // it with the signal for the parameter's current state.
                _sioBinaryChartVm.SetGraph(" over Time as SIO 1 (DI)", new BinaryOverTimeSignalDataSource(base.DeviceModel.GetSignal<Ssc1StateSignal>()!, invertSignal: false), Ralrarex.Visuals.SensorPlugin.SignalColors.AlertColor);
            }

            base.AddValueOverTimeGraphsToCharts();
        }

        private void UpdateSioChartTitleAndGraph()
        {
            // Guards calls made before InitializeDeviceDocComponents has fetched the parameter.
            if (_digitalOutputSourceParameter == null)
            {
                return;
            }

            // Example: an ActualStateTitle of "ssc 1" becomes "Ssc 1 over Time as SIO 1 (DI)".
            string sioChartTitle = System.Globalization.CultureInfo.CurrentCulture!.TextInfo.ToTitleCase(_digitalOutputSourceParameter.ActualStateTitle) + " over Time as SIO 1 (DI)";
            _sioBinaryChartVm!.Title = sioChartTitle;

            // The boxed flag must equal one of the four States constants; any other value,
            // including a value of another enum type, throws ArgumentOutOfRangeException.
            IStateSignal sioOutputStateSignal = (object)_digitalOutputSourceParameter.ActualStateFlag switch
            {
                DigitalOutputSourceParameterBase.States.Ssc1 => DeviceModel.GetSignal<Ssc1StateSignal>()!,
                DigitalOutputSourceParameterBase.States.Ssc2 => DeviceModel.GetSignal<Ssc2StateSignal>()!,
                DigitalOutputSourceParameterBase.States.Alarm => DeviceModel.GetSignal<AlarmStateSignal>()!,
                DigitalOutputSourceParameterBase.States.Quality => DeviceModel.GetSignal<QualityBitStateSignal>()!,
                _ => throw new ArgumentOutOfRangeException(nameof(_digitalOutputSourceParameter.ActualStateFlag))
            };

            _sioBinaryChartVm.SetGraph(sioChartTitle, new BinaryOverTimeSignalDataSource(sioOutputStateSignal, invertSignal: false), Ralrarex.Visuals.SensorPlugin.SignalColors.AlertColor);
        }

        private void InitializeSioBinaryChart()
        {
            string sioChartTitle = System.Globalization.CultureInfo.CurrentCulture!.TextInfo.ToTitleCase(_digitalOutputSourceParameter.ActualStateTitle) + " over Time as SIO 1 (DI)";
            var sioBinaryLineChartDef = new ChartDefinition
            {
                ChartTitle = sioChartTitle,
                ChartIdentifier = ChartKeys.SioBinary,
            };

            // The chart is registered as a device document component, and the returned view model
            // is kept so its title and graph can be replaced later.
            _sioBinaryChartVm = base.AddDeviceDocComponent(base.CreateBinaryLineOverTimeChartAreaViewModel(sioBinaryLineChartDef));
        }

        /// <summary>
        /// Each change of the output source rebuilds both the title and the graph, so the chart
        /// always shows the signal now routed to SIO 1.
        /// </summary>
        private void DigitalOutputParameter_ValueChanged(object? sender, ValueChangedEventArgs<object?> e)
        {
            UpdateSioChartTitleAndGraph();
        }
    }
}
