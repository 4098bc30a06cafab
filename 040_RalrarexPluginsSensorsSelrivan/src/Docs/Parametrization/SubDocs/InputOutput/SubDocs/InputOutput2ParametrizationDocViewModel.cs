/*
 * Parametrization variant of the second input/output document. It overrides association so it
 * attaches only under the input/output parametrization tab, taking the output 2 title there.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.Selrivan.Docs.Bases.InputOutput;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.SensorPlugin.Docs;

namespace Ralrarex.Plugins.Sensors.Selrivan.Docs.Parametrization.SubDocs.InputOutput.SubDocs
{
    public sealed class InputOutput2ParametrizationDocViewModel : InputOutput2DocViewModelBase
    {
        public InputOutput2ParametrizationDocViewModel(IDeviceModelManager deviceModelManager,
            IChartAreaFactory chartAreaFactory) : base(deviceModelManager, chartAreaFactory)
        {
        }

        /// <summary>
        /// The title is set only as part of a match, so a rejected item leaves DisplayName
        /// unchanged.
        /// </summary>
        public override bool IsAssociatedWithItem(IAssociableItem item)
        {
            if (item is InputOutputParametrizationTabbedDocViewModel)
            {
                DisplayName = DocTitles.Output2;
                return true;
            }
            return false;
        }
    }
}
