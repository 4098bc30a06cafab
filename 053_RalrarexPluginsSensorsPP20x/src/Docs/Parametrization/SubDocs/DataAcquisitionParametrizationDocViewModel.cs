/*
 * Provides the data-acquisition chart page inside the parametrization tab for devices that are not
 * flex sensors. It takes its chart behaviour from ProcessValueChartDocViewModelBase, and its flex
 * counterpart uses the same title and sorting index 0.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.PP20x.Docs.Bases;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Common.Flex.Devices;

namespace Ralrarex.Plugins.Sensors.PP20x.Docs.Parametrization.SubDocs;

public class DataAcquisitionParametrizationDocViewModel
    : ProcessValueChartDocViewModelBase, IDependOnItemAndModel
{
    public DataAcquisitionParametrizationDocViewModel(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory)
        : base(deviceModelManager, chartAreaFactory)
    {
        DisplayName = DocTitles.DataAcquisition;
    }

    public override int SortingIndex => 0;

    public bool IsAssociatedWithItemAndModel(IAssociableItem item, object itemModel)
    {
        // Flex sensors are rejected here while the flex page applies the opposite test, so for a
        // given parametrization tab each model gets exactly one of the two pages.
        if (itemModel is IFlexSensor)
            return false;
        
        return item is ParametrizationTabbedDocViewModel;
    }
}
