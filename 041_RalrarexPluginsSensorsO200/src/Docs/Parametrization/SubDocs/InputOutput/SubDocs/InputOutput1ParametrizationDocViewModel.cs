/*
 * Parametrization view of the first input/output document, which decides where it appears and
 * under which title. It appears either as a standalone tab in the parametrization page or as the
 * first output tab inside the input/output page. The choice depends on whether the connected
 * sensor's device model reports a second digital output.
 */
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Plugins.Sensors.O200.Docs.Bases.InputOutput;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;

namespace Ralrarex.Plugins.Sensors.O200.Docs.Parametrization.SubDocs.InputOutput.SubDocs;

public sealed class
    InputOutput1ParametrizationDocViewModel : InputOutput1DocViewModelBase, IDependOnItemAndModel
{
    public InputOutput1ParametrizationDocViewModel(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory)
        : base(deviceModelManager, chartAreaFactory)
    {
    }
    
    /// <summary>
    /// Returns true only when the model is an IO-Link sensor and the host is one of the two
    /// parametrization containers checked below; DisplayName is set as a side effect.
    /// </summary>
    public bool IsAssociatedWithItemAndModel(IAssociableItem item, object itemModel)
    {
        if (itemModel is not IIoLinkSensor ioLinkSensor) return false;
        if (item is ParametrizationTabbedDocViewModel)
        {
            var deviceModel = GetDeviceModelFor(ioLinkSensor);
            var hasDigitalOutput2 = deviceModel?.HasDigitalOutput2();
            // "is false" rejects a null result, so an unresolved device model keeps the document
            // out of the parametrization page.
            if (hasDigitalOutput2 is false)
            {
                DisplayName = DocTitles.InputOutput;
                return true;
            }

            return false;
        }

        // Inside the input/output container the title becomes Output1 whatever the device model
        // reports.
        if (item is InputOutputParametrizationTabbedDocViewModel)
        {
            DisplayName = DocTitles.Output1;
            return true;
        }

        return false;
    }
}
