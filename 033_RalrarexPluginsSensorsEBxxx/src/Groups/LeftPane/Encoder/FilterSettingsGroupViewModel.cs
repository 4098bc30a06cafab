/*
 * Builds the encoder filter settings group, choosing one of two filter layouts by which parameters
 * the device model has. A moving-average status combo takes precedence; when it is present, an
 * optional averaging-time combo is added and tied to the status by a visibility condition, so it
 * shows only while the status is Enabled. Otherwise a speed filter selection combo is added if
 * that parameter exists; with neither, the group has no components. The help id is picked from the
 * concrete device model type and assigned before any parameter check.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Filter;
using Ralrarex.Plugins.Sensors.EBxxx.Docs.Bases;
using Ralrarex.Plugins.Sensors.EBxxx.Help;
using Ralrarex.Plugins.Sensors.EBxxx.Parameter;
using Ralrarex.Visuals.HelpTip.Service;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Visuals.SensorPlugin.VisibilityConditions;

namespace Ralrarex.Plugins.Sensors.EBxxx.Groups.LeftPane.Encoder;

public class FilterSettingsGroupViewModel : DeviceGroupBaseViewModel<EBxxxDeviceModelBase>
{
    private readonly IHelpTipServiceAllocator _helpTipServiceAllocator;

    public FilterSettingsGroupViewModel(IDeviceModelManager deviceModelManager, IHelpTipServiceAllocator helpTipServiceAllocator)
        : base(deviceModelManager) =>
        _helpTipServiceAllocator = helpTipServiceAllocator;

    public override int SortingIndex => 0;
    public override string DisplayName => GroupTitles.FilterSettings;

    public override bool IsGroupAssociatedWith(Common.PluginInterfaces.AddOn.IItemModelContainer item, Common.PluginInterfaces.IDocViewModel doc)
        => doc is EncoderDocViewModelBase;

    protected override void InitializeDeviceGroupComponents()
    {
        // This runs before any HasParameter check, so GetHelpId is evaluated for every device
        // model and throws for a type outside its list, even when the group would stay empty.
        _helpTipServiceAllocator.Assign(this, GetHelpId());

        if (DeviceModel.HasParameter<MovingAverageFilterStatusParameter>())
        {
            var filterStatusParameter = DeviceModel.GetParameter<MovingAverageFilterStatusParameter>()!;
            AddComponent<DeviceGroupTextAndComboBoxViewModel>(new DeviceGroupTextAndComboBoxViewModel(filterStatusParameter));

            if (DeviceModel.HasParameter<MovingAverageFilterSpeedAveragingTimeParameter>())
            {
                var filterTimeComponent = AddComponent<DeviceGroupTextAndComboBoxViewModel>(
                    new DeviceGroupTextAndComboBoxViewModel(DeviceModel.GetParameter<MovingAverageFilterSpeedAveragingTimeParameter>()!));

                // The condition watches filterStatusParameter; switching the status combo to any
                // state other than Enabled hides the averaging-time combo.
                var timeVisibilityCondition = new StateVisibilityCondition(filterStatusParameter, MovingAverageFilterStatusParameter.States.Enabled);
                filterTimeComponent.AddVisibilityCondition(timeVisibilityCondition);
            }
        }
        else if (DeviceModel.HasParameter<SpeedFilterSelectionParameter>())
        {
            // Reached only when the moving-average status parameter is absent, so the two filter
            // layouts never appear together.
            AddComponent<DeviceGroupTextAndComboBoxViewModel>(
                new DeviceGroupTextAndComboBoxViewModel(DeviceModel.GetParameter<SpeedFilterSelectionParameter>()!));
        }
    }

    /// <summary>
    /// Matches on the runtime model type: 40001 gets its own id, the seven listed models share the
    /// 40010 id, and any other type throws ArgumentOutOfRangeException.
    /// </summary>
    private string GetHelpId() =>
        DeviceModel switch
        {
            EBxxxDeviceModel40001 => HelpIds.EncoderFilterSettings40001,
            EBxxxDeviceModel40010 or EBxxxDeviceModel40003 or EBxxxDeviceModel40005 or EBxxxDeviceModel40007 or EBxxxDeviceModel40009 or EBxxxDeviceModel40013 or EBxxxDeviceModel40011
                => HelpIds.EncoderFilterSettings40010,
            _ => throw new ArgumentOutOfRangeException(nameof(DeviceModel))
        };
}
