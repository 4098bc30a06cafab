/*
 * Provides the right-pane "Device State" group for R600V documents and adds components according
 * to which signals and parameters the device model has.
 */
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.R600V.DeviceModels.Bases;
using Ralrarex.Plugins.Sensors.R600V.Signals;
using Ralrarex.Plugins.Sensors.R600V.Groups.RightPane.DeviceState;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Plugins.Sensors.R600V.Parameters.Can;

namespace Ralrarex.Plugins.Sensors.R600V.Groups.RightPane;

public class StateGroupViewModel : DeviceGroupBaseViewModel<R600VDeviceModelBase>
{
    public StateGroupViewModel(IDeviceModelManager deviceModelManager)
        : base(deviceModelManager) 
    {
    }

    public override bool IsOnAlternativePane => true;

    public override string DisplayName => "Device State";

    public override int SortingIndex => 2;

    /// <summary>
    /// Matches on document type alone.
    /// </summary>
    public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
    {
        return doc is DeviceDocBaseViewModel<R600VDeviceModelBase>;
    }

    protected override void InitializeDeviceGroupComponents()
    {
        // A status signal takes precedence. The complex handler is used only when both error code
        // signals exist, and a device with just one of them gets no state view.
        if (DeviceModel.HasSignal<StatusSignal>())
        {
            AddComponent(new DeviceStateViewModel(new SimpleDeviceStateHandler(DeviceModel)));
        }
        else if (DeviceModel.HasSignal<ReversibleErrorCodeSignal>() && DeviceModel.HasSignal<IrreversibleErrorCodeSignal>())
        {
            AddComponent(new DeviceStateViewModel(new ComplexDeviceStateHandler(DeviceModel)));
        }

        // This is checked independently of the state branch, so the group holds zero, one or two
        // components.
        if (DeviceModel.HasParameter<Pdu1DestinationAddressParameter>())
        {
            AddComponent(new DataReceiveWarningViewModel(DeviceModel));
        }
    }
}
