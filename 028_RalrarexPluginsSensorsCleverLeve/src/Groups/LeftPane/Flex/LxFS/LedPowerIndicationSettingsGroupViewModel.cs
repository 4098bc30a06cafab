/*
 * Adds a section for the green power-on LED indication setting to local user interface documents.
 * It applies only to CleverLevelFlexDeviceModel3003 sensors whose hardware version is at least
 * RequiredHardwareVersion. IsGroupAssociatedWith checks sensor type, device model, hardware
 * version and document type in that order. The combo box edits ILedPowerIndicationParameter, which
 * is also the group's only relevant parameter.
 */
using System.Collections.Generic;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Collection;
using Ralrarex.Plugins.Sensors.CleverLevel.Base;
using Ralrarex.Plugins.Sensors.CleverLevel.Docs.Monitoring.SubDocs;
using Ralrarex.Plugins.Sensors.CleverLevel.Docs.Parametrization.SubDocs;
using Ralrarex.Plugins.Sensors.CleverLevel.Parameters.Interfaces;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;

namespace Ralrarex.Plugins.Sensors.CleverLevel.Groups.LeftPane.Flex.LxFS;

public class LedPowerIndicationSettingsGroupViewModel : ShowWhenAllReadGroupViewModelBase<CleverLevelDeviceModelBase>
{
    /// <summary>
    /// Minimum hardware revision, compared as a whole number against the parsed HwVersion string.
    /// </summary>
    private const ushort RequiredHardwareVersion = 9;

    public LedPowerIndicationSettingsGroupViewModel(IDeviceModelManager deviceModelManager)
        : base(deviceModelManager)
    {
    }

    public override string DisplayName => GroupTitles.LocalUserInterface;
    public override int SortingIndex => 0;

    public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
    {
        if (item.ItemModel is not Common.Flex.Devices.IFlexSensor sensor) return false;
        if (!(DeviceModelManager.GetDeviceModelFor(sensor) is CleverLevelFlexDeviceModel3003)) return false;
        if (!IsHardwareVersionCompatible(sensor)) return false;

        return doc is LocalUserInterfaceParametrizationDocViewModel or LocalUserInterfaceMonitoringDocViewModel;
    }

    protected override void InitializeComponents()
    {
        // The section is always created, but the combo box is added only when the device model
        // exposes the LED parameter.
        var section = AddSection(new DeviceGroupSectionViewModel("Power on indication (Green LED)"));
        if (DeviceModel.HasParameter<ILedPowerIndicationParameter>())
        {
            section.AddComponent(new DeviceGroupTextAndComboBoxViewModel(DeviceModel.GetParameter<ILedPowerIndicationParameter>()));
        }
    }

    protected override void SetupRelevantParameterCollection()
    {
        var parameters = new List<IDeviceParameter>
        {
            DeviceModel.GetParameter<ILedPowerIndicationParameter>(),
        };
        _parameterCollection = new ParameterCollection(parameters);
    }

    /// <summary>
    /// Returns false when the identity is not a FlexDeviceIdentity, when HwVersion is null or
    /// empty, or when int.TryParse rejects it. For example "10" gives 10 &gt;= 9, true, and "8"
    /// gives false. "9.1" fails parsing and returns false.
    /// </summary>
    private bool IsHardwareVersionCompatible(Ralrarex.Common.Flex.Devices.IFlexSensor sensor)
    {
        if (sensor.Identity is not Ralrarex.Common.Flex.Devices.FlexDeviceIdentity flexIdentity) return false;
        if (string.IsNullOrEmpty(flexIdentity.HwVersion)) return false;

        if (!int.TryParse(flexIdentity.HwVersion, out var hw)) return false;
        return hw >= RequiredHardwareVersion;
    }
}
