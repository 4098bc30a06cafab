/*
 * Offers the switch document directly under the parametrization tab, using content inherited from
 * Ssc1DocViewModelBase. Whether it applies depends on both the hosting item and the sensor model,
 * and the model's reported switch count must be exactly one.
 */
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.Sdl.Devices;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.HOGxxx.Docs.Bases;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.ChartArea.Configuration;
using Ralrarex.Visuals.HelpTip.Service;
using Ralrarex.Visuals.SensorPlugin.Docs;

namespace Ralrarex.Plugins.Sensors.HOGxxx.Docs.Parametrization.SubDocs;

public sealed class SingleSscParametrizationDocViewModel : Ssc1DocViewModelBase, IDependOnItemAndModel
{
    public SingleSscParametrizationDocViewModel(
        IDeviceModelManager deviceModelManager,
        IChartAreaFactory chartFactory,
        IHelpTipServiceAllocator helpTipServiceAllocator,
        IChartConfigurationManager chartConfigManager)
        : base(deviceModelManager, chartFactory, helpTipServiceAllocator, chartConfigManager)
    { }

    public override int SortingIndex
    {
        get { return 4; }
    }

    /// <summary>
    /// The short and full names both use the same switch title.
    /// </summary>
    public override string ShortDisplayName
    {
        get { return DocTitles.Switch; }
    }

    public override string DisplayName
    {
        get { return DocTitles.Switch; }
    }

    public bool IsAssociatedWithItemAndModel(IAssociableItem item, object itemModel)
    {
        // The model is checked first, so a model that is not an ISdlSensor is rejected before the
        // item type is looked at.
        if (itemModel is not ISdlSensor model)
            return false;
            
        if (item is not ParametrizationTabbedDocViewModel)
            return false;

        // Only an exact count of 1 passes: a reported 2 gives false, and so does 0.
        return model.GetVariable<IUIntegerSensorVariable>("SDL_DID_NO_OF_SWITCHES", 0).Value
            == 1ul;
    }
}
