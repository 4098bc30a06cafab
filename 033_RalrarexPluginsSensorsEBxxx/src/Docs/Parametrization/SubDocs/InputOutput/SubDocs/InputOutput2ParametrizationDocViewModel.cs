/*
 * Parametrization doc for output B that reuses the shared SSC state charts, bound to the Output2
 * function and mode parameters. Unlike the monitoring variant it leaves IsMonitoringDoc unset and
 * does not restrict device access.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.TitleTemplates;
using Ralrarex.Plugins.Sensors.EBxxx.Docs.Bases;
using Ralrarex.Plugins.Sensors.EBxxx.Parameter;
using Ralrarex.Visuals.ChartArea;

namespace Ralrarex.Plugins.Sensors.EBxxx.Docs.Parametrization.SubDocs.InputOutput.SubDocs
{
    public sealed class InputOutput2ParametrizationDocViewModel : InputOutputDocViewModelBase
    {
        public InputOutput2ParametrizationDocViewModel(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory)
            : base(deviceModelManager, chartAreaFactory)
        {
            DisplayName = DocTitles.OutputB;
        }

        protected override string ChartPrefix => DocTitles.OutputB;

        /// <summary>
        /// Resolves through DeviceModel?., so the base class sees null and shows no charts while no
        /// device model is present.
        /// </summary>
        protected override OutputFunctionParameterBase OutputFunctionParameter => DeviceModel?.GetParameter<Output2FunctionParameter>();

        protected override OutputModeParameterBase OutputModeParameter => DeviceModel?.GetParameter<Output2ModeParameter>();

        public override bool IsAssociatedWithItem(IAssociableItem item)
        {
            return item is InputOutputParametrizationTabbedDocViewModel;
        }
    }
}
