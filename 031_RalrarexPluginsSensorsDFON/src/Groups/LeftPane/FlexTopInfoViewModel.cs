/*
 * Builds the sensor information group for DFON devices: a read-only serial number, an editable
 * application tag, a read-only production date, and a nested "User date" section with editable
 * day, month and year fields. The group is offered only for the display-configuration
 * parametrization document. Each row is built from a parameter that is looked up on the device
 * model by its type.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.DFON.Docs.Parametrization.SubDocs;
using Ralrarex.Plugins.Sensors.DFON.Parameters;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;

namespace Ralrarex.Plugins.Sensors.DFON.Groups.LeftPane;

public class FlexTopInfoViewModel : DeviceGroupBaseViewModel<DfonDeviceModelBase>
{
    public FlexTopInfoViewModel(IDeviceModelManager deviceModelManager) : base(deviceModelManager)
    {
    }

    public override string DisplayName => GroupTitles.SensorInfo;

    /// <summary>
    /// Lowest sorting index of the left-pane groups here, which use 0, 2, 3 and 6.
    /// </summary>
    public override int SortingIndex => 0;

    public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
    {
        return doc is DisplayConfigurationParametrizationDocViewModel;
    }

    protected override void InitializeDeviceGroupComponents()
    {
        AddComponent(new DeviceGroupTextAndTextBlockParameterNumericViewModel(
            DeviceModel.GetParameter<SerialNumberParameter>(), false));
        AddComponent(
            new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<ApplicationTagParameter>()));
        AddComponent(new DeviceGroupTextAndTextBlockParameterStringViewModel(
            DeviceModel.GetParameter<ProductionDateCalculatedParameter>(), false));
        // Rows added through the returned section go into that container and not straight into the
        // group, so the three date parts sit together under the "User date" heading.
        var user = AddComponentContainer<DeviceGroupSectionViewModel>(new DeviceGroupSectionViewModel("User date"));
        user.AddComponent(new DeviceGroupTextAndTextBoxViewModel(
            DeviceModel.GetParameter<CalculatedUserDateDayParameter>()));
        user.AddComponent(new DeviceGroupTextAndTextBoxViewModel(
            DeviceModel.GetParameter<CalculatedUserDateMonthParameter>()));
        user.AddComponent(new DeviceGroupTextAndTextBoxViewModel(
            DeviceModel.GetParameter<CalculatedUserDateYearParameter>()));
    }
}
