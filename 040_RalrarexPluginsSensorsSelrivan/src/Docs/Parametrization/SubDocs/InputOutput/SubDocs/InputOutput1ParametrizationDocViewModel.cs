/*
 * Decides where the first input/output document is placed and sets its title for that place. For
 * an IO-Link sensor whose device model has no second digital output, it sits directly under the
 * parametrization tab, titled as the whole input/output page. Under the input/output tab it is
 * always accepted, titled as output 1. Any other item or model is rejected.
 */
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.Selrivan.Docs.Bases.InputOutput;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.SensorPlugin.Docs;

namespace Ralrarex.Plugins.Sensors.Selrivan.Docs.Parametrization.SubDocs.InputOutput.SubDocs
{
    public sealed class InputOutput1ParametrizationDocViewModel : InputOutput1DocViewModelBase, IDependOnItemAndModel
    {
        public InputOutput1ParametrizationDocViewModel(IDeviceModelManager deviceModelManager,
            IChartAreaFactory chartAreaFactory) : base(deviceModelManager, chartAreaFactory)
        {
        }

        public bool IsAssociatedWithItemAndModel(IAssociableItem item, object itemModel)
        {
            if (itemModel is not IIoLinkSensor sensor)
            {
                return false;
            }

            if (item is ParametrizationTabbedDocViewModel)
            {
                var deviceModel = GetDeviceModelFor(sensor);
                // If no device model is found, the null-conditional makes the comparison null
                // rather than false, so the document is not attached here.
                if (deviceModel?.HasDigitalOutput2() == false)
                {
                    DisplayName = DocTitles.InputOutput;
                    return true;
                }
                return false;
            }

            if (item is InputOutputParametrizationTabbedDocViewModel)
            {
                DisplayName = DocTitles.Output1;
                return true;
            }

            return false;
        }
    }
}
