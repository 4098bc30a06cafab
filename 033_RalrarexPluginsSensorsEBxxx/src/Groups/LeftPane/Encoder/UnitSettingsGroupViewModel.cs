/*
 * Encoder unit-settings group, attached to every encoder document. It assigns a model-dependent
 * help id and then adds a speed-unit combo box, plus a temperature-unit combo box when the model
 * defines one.
 */
using System;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Temperature;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Misc;
using Ralrarex.Plugins.Sensors.EBxxx.Docs.Bases;
using Ralrarex.Plugins.Sensors.EBxxx.Help;
using Ralrarex.Visuals.HelpTip.Service;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;

namespace Ralrarex.Plugins.Sensors.EBxxx.Groups.LeftPane.Encoder;

public class UnitSettingsGroupViewModel : DeviceGroupBaseViewModel<EBxxxDeviceModelBase>
{
    /// <summary>
    /// Stored for use in InitializeDeviceGroupComponents, where GetHelpId can read DeviceModel.
    /// </summary>
    private readonly IHelpTipServiceAllocator _helpTipServiceAllocator;

    public UnitSettingsGroupViewModel(IDeviceModelManager deviceModelManager,
        IHelpTipServiceAllocator helpTipServiceAllocator)
        : base(deviceModelManager)
    {
        _helpTipServiceAllocator = helpTipServiceAllocator;
    }

    public override string DisplayName => GroupTitles.Units;

    public override int SortingIndex => 3;

    public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
    {
        return doc is EncoderDocViewModelBase;
    }

    protected override void InitializeDeviceGroupComponents()
    {
        // An unmapped model type throws ArgumentOutOfRangeException here, before either combo box
        // is added.
        _helpTipServiceAllocator.Assign(this, GetHelpId());
        // Looked up by the concrete SpeedUnitParameter type, whereas SpeedMonitoringGroupViewModel
        // asks for ISpeedUnitParameter. The label comes from the parameter itself.
        AddComponent(new DeviceGroupTextAndComboBoxViewModel(DeviceModel.GetParameter<SpeedUnitParameter>()));

        // Uses the concrete TemperatureUnitParameter, whereas
        // DeviceTemperatureMonitoringGroupViewModel checks ITemperatureUnitParameter.
        if (DeviceModel.HasParameter<TemperatureUnitParameter>())
            AddComponent(new DeviceGroupTextAndComboBoxViewModel(DeviceModel.GetParameter<TemperatureUnitParameter>()));
    }

    /// <summary>
    /// 40001 gets its own help id, and all seven other listed models share
    /// EncoderUnitSettings40010. For example, 40005 yields EncoderUnitSettings40010, while any
    /// unlisted type throws.
    /// </summary>
    private string GetHelpId()
    {
        return DeviceModel switch
        {
            EBxxxDeviceModel40001 => HelpIds.EncoderUnitSettings40001,
            EBxxxDeviceModel40003 or
                EBxxxDeviceModel40005 or
                EBxxxDeviceModel40007 or
                EBxxxDeviceModel40009 or
                EBxxxDeviceModel40010 or
                EBxxxDeviceModel40011 or
                EBxxxDeviceModel40013 => HelpIds.EncoderUnitSettings40010,
            _ => throw new ArgumentOutOfRangeException(nameof(DeviceModel))
        };
    }
}
