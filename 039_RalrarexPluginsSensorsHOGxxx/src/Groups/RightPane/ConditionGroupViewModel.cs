/*
 * Builds the condition-data group for documents of the HOGxxx device model. This group is shown on
 * the alternative pane. The constructor passes the device model manager to the base class and
 * registers this group with the help-tip service. The group's entries are created in
 * InitializeDeviceGroupComponents from parameters read from DeviceModel, in this sequence: output
 * status, sensor status, minimum and maximum lifetime device temperature, operating time, and
 * revolution count.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.HOGxxx.Groups.RightPane.MeasurementValue;
using Ralrarex.Plugins.Sensors.HOGxxx.Parameters.Monitoring;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.HelpTip.Service;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Plugins.Sensors.HOGxxx.Help;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Temperature;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Time.Operation;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Time.LifeTime;

namespace Ralrarex.Plugins.Sensors.HOGxxx.Groups.RightPane;

public class ConditionGroupViewModel : DeviceGroupBaseViewModel<HOGxxxDeviceModelBase>
{
    public ConditionGroupViewModel(IDeviceModelManager deviceModelManager,
        IHelpTipServiceAllocator helpTipServiceAllocator) : base(deviceModelManager)
    {
        // Registers this group under the help key built in HelpIds, which resolves to
        // "HOG.ConditionData".
        helpTipServiceAllocator.Assign(this, HelpIds.ConditionData);
    }

    public override string DisplayName => GroupTitles.ConditionData;
    public override int SortingIndex => 2;
    public override bool IsOnAlternativePane => true;

    /// <summary>
    /// The group matches any document that is a DeviceDocBaseViewModel of the HOGxxx model,
    /// whatever the item argument is.
    /// </summary>
    public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc) =>
        doc is DeviceDocBaseViewModel<HOGxxxDeviceModelBase>;

    protected override void InitializeDeviceGroupComponents()
    {
        AddComponent(new DeviceStatusViewModel(DeviceModel.GetParameter<OutputStatusParameter>()));
        AddComponent(new DeviceStatusViewModel(DeviceModel.GetParameter<SensorStatusParameter>()));

        AddComponent(new DeviceGroupTextAndTextBlockParameterNumericViewModel(
            DeviceModel.GetParameter<ITemperatureLifeTimeMinParameter>(), true, "Min. lifetime device temp"));
        AddComponent(new DeviceGroupTextAndTextBlockParameterNumericViewModel(
            DeviceModel.GetParameter<ITemperatureLifeTimeMaxParameter>(), true, "Max. lifetime device temp"));

        AddComponent(new DeviceGroupTextAndTextBlockParameterNumericViewModel(
            DeviceModel.GetParameter<IOperationTimeLifeTimeParameter>(), true, "Operating time"));
        // This entry passes null as its label, unlike the three numeric entries above it, so its
        // visible text depends on how the view model handles a null label.
        AddComponent(
            new DeviceGroupTextAndTextBlockParameterNumericViewModel(
                DeviceModel.GetParameter<IRevolutionsCountTimeLifeTimeParameter>(), true, null));
    }
}
