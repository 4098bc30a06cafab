/*
 * Encoder square-wave output group, attached to every encoder document but filled only when the
 * model carries SquareWaveOutputAddition. In that case it assigns a help id by model type, then
 * adds circuit and current combo boxes, a min edge distance text box if present, and a hysteresis
 * width text box last.
 */
using System;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.EBxxx.Docs.Bases;
using Ralrarex.Plugins.Sensors.EBxxx.Help;
using Ralrarex.Plugins.Sensors.EBxxx.Parameter;
using Ralrarex.Visuals.HelpTip.Service;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using DeviceModelAdditions = Ralrarex.Plugins.Sensors.EBxxx.DeviceModelAdditions;

namespace Ralrarex.Plugins.Sensors.EBxxx.Groups.LeftPane.Encoder;

public class SquareWaveOutputGroupViewModel : DeviceGroupBaseViewModel<EBxxxDeviceModelBase>
{
    private readonly IHelpTipServiceAllocator _helpTipServiceAllocator;

    public SquareWaveOutputGroupViewModel(IDeviceModelManager deviceModelManager,
        IHelpTipServiceAllocator helpTipServiceAllocator)
        : base(deviceModelManager)
    {
        _helpTipServiceAllocator = helpTipServiceAllocator;
    }

    public override int SortingIndex => 6;

    public override string DisplayName => GroupTitles.SquareWaveOutput;

    public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
    {
        return doc is EncoderDocViewModelBase;
    }

    protected override void InitializeDeviceGroupComponents()
    {
        // This check runs before GetHelpId, so models without the addition get neither components
        // nor a help tip and never reach the throwing switch arm.
        if (!DeviceModel.HasAddition<DeviceModelAdditions.SquareWaveOutputAddition>())
            return;

        _helpTipServiceAllocator.Assign(this, GetHelpId());
        AddComponent(new DeviceGroupTextAndComboBoxViewModel(DeviceModel.GetParameter<SquareWaveOutputCircuitParameter>()));
        AddComponent(new DeviceGroupTextAndComboBoxViewModel(DeviceModel.GetParameter<SquareWaveOutputCurrentParameter>()));

        if (DeviceModel.HasParameter<MinEdgeDistanceParameter>())
            AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<MinEdgeDistanceParameter>()));

        // Hysteresis width is unguarded, so every model with the addition must define it.
        AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<HysteresisWidthParameter>()));
    }

    /// <summary>
    /// 40003 and 40010 map to EncoderSquareWaveNoMinEdgeOutput. 40005, 40009, 40011 and 40013 map
    /// to EncoderSquareWaveOutput. 40001 and 40007 are not listed, so either would throw here if it
    /// carried the addition.
    /// </summary>
    private string GetHelpId()
    {
        return DeviceModel switch
        {
            EBxxxDeviceModel40003 or
                EBxxxDeviceModel40010 => HelpIds.EncoderSquareWaveNoMinEdgeOutput,
            EBxxxDeviceModel40005 or
                EBxxxDeviceModel40009 or
                EBxxxDeviceModel40011 or
                EBxxxDeviceModel40013 => HelpIds.EncoderSquareWaveOutput,
            _ => throw new ArgumentOutOfRangeException(nameof(DeviceModel))
        };
    }
}
