/*
 * Encoder scale-settings group, attached to every document deriving from EncoderDocViewModelBase.
 * Its help id depends on the concrete model type, so it is assigned during component
 * initialization through GetHelpId rather than in the constructor. Poles per revolution is always
 * added. The reference-mark toggle and the nominal pole pitch and outer diameter text boxes appear
 * only on models that have them.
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

namespace Ralrarex.Plugins.Sensors.EBxxx.Groups.LeftPane.Encoder;

public class ScaleSettingsGroupViewModel : DeviceGroupBaseViewModel<EBxxxDeviceModelBase>
{
    /// <summary>
    /// Kept as a field because the help tip is assigned later, once DeviceModel can be inspected.
    /// </summary>
    private readonly IHelpTipServiceAllocator _helpTipServiceAllocator;

    public ScaleSettingsGroupViewModel(IDeviceModelManager deviceModelManager,
        IHelpTipServiceAllocator helpTipServiceAllocator)
        : base(deviceModelManager)
    {
        _helpTipServiceAllocator = helpTipServiceAllocator;
    }

    public override int SortingIndex => 4;

    public override string DisplayName => GroupTitles.ScaleSettings;


    public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
    {
        return doc is EncoderDocViewModelBase;
    }

    protected override void InitializeDeviceGroupComponents()
    {
        // The help id is chosen first, so a model type GetHelpId does not map throws
        // ArgumentOutOfRangeException before any component is added.
        _helpTipServiceAllocator.Assign(this, GetHelpId());
        // Unguarded, so every encoder model is expected to have a poles-per-revolution parameter.
        AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<PolesPerRevolutionParameter>()));

        if (DeviceModel.HasParameter<IScaleReferenceMarkParameter>())
            AddComponent(new DeviceGroupTextAndToggleSwitchViewModel(DeviceModel.GetParameter<IScaleReferenceMarkParameter>()));

        if (DeviceModel.HasParameter<IScaleNominalPolePitchParameter>())
            AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<IScaleNominalPolePitchParameter>()));

        if (DeviceModel.HasParameter<IScaleOuterDiameterParameter>())
            AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<IScaleOuterDiameterParameter>()));
    }

    /// <summary>
    /// Maps model types to help ids: for example, 40009 yields EncoderScaleSettings and 40007
    /// yields EB260ScaleSettings. Any type not listed falls to the throwing default arm.
    /// </summary>
    private string GetHelpId()
    {
        return DeviceModel switch
        {
            EBxxxDeviceModel40001 => HelpIds.EncoderScaleSettings40001,
            EBxxxDeviceModel40003 or
                EBxxxDeviceModel40009 or
                EBxxxDeviceModel40010 => HelpIds.EncoderScaleSettings,
            EBxxxDeviceModel40005 or
                EBxxxDeviceModel40007 or
                EBxxxDeviceModel40011 or
                EBxxxDeviceModel40013 => HelpIds.EB260ScaleSettings,
            _ => throw new ArgumentOutOfRangeException(nameof(DeviceModel))
        };
    }
}
