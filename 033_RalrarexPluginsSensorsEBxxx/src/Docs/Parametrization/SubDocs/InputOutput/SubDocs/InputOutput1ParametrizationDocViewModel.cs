/*
 * Parametrization doc for output A that reuses the shared SSC state charts, bound to the Output1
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
    public sealed class InputOutput1ParametrizationDocViewModel : InputOutputDocViewModelBase
    {
        public InputOutput1ParametrizationDocViewModel(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory)
            : base(deviceModelManager, chartAreaFactory)
        {
            DisplayName = DocTitles.OutputA;
        }

        protected override string ChartPrefix => DocTitles.OutputA;

        /// <summary>
        /// Resolves through DeviceModel?., so the base class sees null and shows no charts while no
        /// device model is present.
        /// </summary>
        protected override OutputFunctionParameterBase OutputFunctionParameter => DeviceModel?.GetParameter<Output1FunctionParameter>();

        protected override OutputModeParameterBase OutputModeParameter => DeviceModel?.GetParameter<Output1ModeParameter>();

        public override bool IsAssociatedWithItem(IAssociableItem item)
        {
            return item is InputOutputParametrizationTabbedDocViewModel;
        }
    }
}
