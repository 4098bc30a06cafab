/*
 * Provides the configuration validation group for a device. The constructor stores the resource
 * manager and safety configuration event distributor, sets the sort position and registers a help
 * tip. InitializeDeviceGroupComponents then adds a single ConfigurationValidationViewModel built
 * from the group's DeviceModel and those two stored services.
 */
using Ralrarex.Common.Resources;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.Utils;
using Ralrarex.Visuals.HelpTip.Service;

namespace Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.CanSafety;

public sealed class ConfigurationValidationGroupViewModel : DeviceGroupBaseViewModel<IDeviceModel>
{
    private readonly IResourceManager _resourceManager;
    private readonly ISafetyConfigurationEventDistributor _safetyConfigurationEventDistributor;

    public ConfigurationValidationGroupViewModel(IDeviceModelManager deviceModelManager, IResourceManager resourceManager,
        ISafetyConfigurationEventDistributor safetyConfigurationEventDistributor, IHelpTipServiceAllocator helpTipServiceAllocator, string? helpId = null, int sortingIndex = 1) : base(deviceModelManager)
    {
        SortingIndex = sortingIndex;

        _resourceManager = resourceManager;
        _safetyConfigurationEventDistributor = safetyConfigurationEventDistributor;

        // A help tip is assigned only when a non-empty helpId is given, so the null-forgiving
        // operator below relies on this check.
        if (!helpId.IsNullOrEmpty())
        {
            helpTipServiceAllocator.Assign(this, helpId!);
        }
    }

    public override string DisplayName => GroupTitles.ConfigurationValidation;

    /// <summary>
    /// Reads DeviceModel, so it depends on a device model being present when this hook runs.
    /// </summary>
    protected override void InitializeDeviceGroupComponents() => AddComponent(new ConfigurationValidationViewModel(DeviceModel, _resourceManager, _safetyConfigurationEventDistributor));
}
