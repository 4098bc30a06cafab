/*
 * Second input/output doc for parametrization; it reuses InputOutput2DocViewModelBase and only
 * narrows where it is attached.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.OTxxx.Docs.Bases.InputOutput;
using Ralrarex.Visuals.ChartArea;

namespace Ralrarex.Plugins.Sensors.OTxxx.Docs.Parametrization.SubDocs.InputOutput.SubDocs
{
    public sealed class InputOutput2ParametrizationDocViewModel :
        InputOutput2DocViewModelBase
    {
        public InputOutput2ParametrizationDocViewModel(
            IDeviceModelManager deviceModelManager,
            IChartAreaFactory chartAreaFactory
        ) : base(deviceModelManager, chartAreaFactory) { }

        /// <summary>
        /// Attaches only under the input/output parametrization tab, never on the top-level tab,
        /// where InputOutput1ParametrizationDocViewModel covers single-output devices.
        /// </summary>
        public override bool IsAssociatedWithItem(IAssociableItem item)
        {
            return item is InputOutputParametrizationTabbedDocViewModel;
        }
    }
}
