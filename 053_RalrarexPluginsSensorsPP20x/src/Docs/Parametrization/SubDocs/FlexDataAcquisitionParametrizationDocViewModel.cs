/*
 * Provides the flex variant of the data-acquisition chart page in the parametrization tab, built
 * on FlexChartDocViewModelBase. It shares its title and sorting index with the non-flex page but
 * accepts only flex sensor models.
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

public class FlexDataAcquisitionParametrizationDocViewModel
    : FlexChartDocViewModelBase, IDependOnItemAndModel
{
    public FlexDataAcquisitionParametrizationDocViewModel(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory)
        : base(deviceModelManager, chartAreaFactory)
    {
        DisplayName = DocTitles.DataAcquisition;
    }

    public override int SortingIndex => 0;

    public bool IsAssociatedWithItemAndModel(IAssociableItem item, object itemModel)
    {
        // A null model fails this type test and returns false here, while the non-flex page lets
        // the same null through its first check.
        if (itemModel is not IFlexSensor)
            return false;
        
        return item is ParametrizationTabbedDocViewModel;
    }
}
