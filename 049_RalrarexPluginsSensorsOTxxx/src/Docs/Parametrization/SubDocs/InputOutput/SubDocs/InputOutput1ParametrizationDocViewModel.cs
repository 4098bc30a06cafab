/*
 * Decides from the hosting tab and the sensor shown whether the first input/output doc belongs
 * there, and which title it carries. On the top-level parametrization tab it stands in for the
 * whole input/output section when the device lacks a second digital output. Under the input/output
 * tab it is titled as the first output.
 */
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.OTxxx.Docs.Bases.InputOutput;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.SensorPlugin.Docs;

namespace Ralrarex.Plugins.Sensors.OTxxx.Docs.Parametrization.SubDocs.InputOutput.SubDocs
{
    public sealed class InputOutput1ParametrizationDocViewModel :
        InputOutput1DocViewModelBase,
        IDependOnItemAndModel
    {
        public InputOutput1ParametrizationDocViewModel(
            IDeviceModelManager deviceModelManager,
            IChartAreaFactory chartAreaFactory
        ) : base(deviceModelManager, chartAreaFactory) { }

        public bool IsAssociatedWithItemAndModel(IAssociableItem item, object itemModel)
        {
            if (itemModel is not IIoLinkSensor sensor)
            {
                return false;
            }

            if (item is ParametrizationTabbedDocViewModel)
            {
                var deviceModel = GetDeviceModelFor(sensor);

                // A missing device model makes this null rather than false, so the doc is not
                // attached; DisplayName changes only when a match succeeds.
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
