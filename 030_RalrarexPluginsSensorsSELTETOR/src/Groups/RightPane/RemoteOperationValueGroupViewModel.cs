/*
 * Shows a remote-operation group at the bottom of the alternative pane for the listed channel,
 * output, serial, adjustment, acquisition, save/restore and diagnosis docs. Its content depends on
 * the remote-signal enable parameter: when enabled it offers a text box for the remote signal
 * value, otherwise a notice that remote operation is disabled. Each change of that parameter tears
 * the components down and rebuilds them. It then reports through SetCollapsedState whether the
 * group should collapse.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Remote;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Plugins.Sensors.SELTETOR.Docs;
using Ralrarex.Plugins.Sensors.SELTETOR.Docs.Bases.SwitchingSignalChannels;
using Ralrarex.Plugins.Sensors.SELTETOR.Docs.Parametrization.SubDocs;
using Ralrarex.Plugins.Sensors.SELTETOR.Docs.Bases;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Remote;
using IRemoteSignalEnableParameter = Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Remote.IRemoteSignalEnableParameter;

namespace Ralrarex.Plugins.Sensors.SELTETOR.Groups.RightPane;

public class RemoteOperationValueGroupViewModel : DeviceGroupBaseViewModel<SELTETORDeviceModelBase>, IDynamicCollapsible
{
    private IRemoteSignalEnableParameter _remoteSignalEnableParameter;

    public RemoteOperationValueGroupViewModel(IDeviceModelManager deviceModelManager)
        : base(deviceModelManager)
    {
        // Do nothing
    }

    public override string DisplayName => GroupTitles.RemoteOperation;

    public override int SortingIndex => 99;

    public override bool IsOnAlternativePane => true;
    public override bool IsOnBottom => true;

    /// <summary>
    /// Set by the host and receives true when remote operation is disabled; it may stay null, in
    /// which case collapse updates are skipped.
    /// </summary>
    public Action<bool> SetCollapsedState { get; set; }

    public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
    {
        return doc is Ssc1DocViewModelBase
               || doc is Ssc2DocViewModelBase
               || doc is AnalogOutputDocViewModelBase
               || doc is SioDocViewModelBase
               || doc is SensorAdjustmentDocViewModelBase
               || doc is DataAcquisitionDocViewModelBase
               || doc is SaveAndRestoreParametersDocViewModel
               || doc is DiagnosisDocViewModel;
    }

    protected override void InitializeDeviceGroupComponents()
    {
        _remoteSignalEnableParameter = AddToObservedParameters<IRemoteSignalEnableParameter>(
            DeviceModel.GetParameter<IRemoteSignalEnableParameter>(),
            RemoteSignalEnableParameter_ValueChanged);

        // The choice is made only at build time, which is why a change of the enable parameter
        // triggers a full rebuild.
        if (_remoteSignalEnableParameter.IsEnabled())
        {
            AddComponent(new DeviceGroupTextAndTextBoxViewModel(
                DeviceModel.GetParameter<IRemoteSignalValueParameter>()));
        }
        else
        {
            AddComponent(new DeviceGroupNotificationViewModel("Remote operation is disabled."));
        }

        UpdateCollapsedState();
    }

    private void RemoteSignalEnableParameter_ValueChanged(object sender,
        Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ValueChangedEventArgs<object> e)
    {
        UpdateDeviceGroupComponents();
        UpdateCollapsedState();
    }

    private void UpdateCollapsedState()
    {
        // The group collapses exactly when the parameter reports disabled; for example, disabled
        // leads to Invoke(true) and a collapsed group showing the notice.
        SetCollapsedState?.Invoke(_remoteSignalEnableParameter.IsDisabled());
    }

    private void UpdateDeviceGroupComponents()
    {
        // Old components are disposed before the rebuild so that only the newly chosen component
        // remains.
        DisposeDeviceGroupContainersAndComponents();
        InitializeDeviceGroupComponents();
    }
}
