/*
 * Builds the remote-operation group for diagnosis documents. The constructor attaches a help tip
 * to the group. InitializeDeviceGroupComponents then fetches three remote-signal parameters from
 * the device model and wraps each in an editor: an enable toggle, a selection combo box and a
 * value text box. The class keeps no fields of its own. It reads DeviceModel only inside the
 * initialization method, so that method depends on the base class having a device model by the
 * time it runs.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Remote;
namespace Ralrarex.Plugins.Sensors.SELTETOR.Groups.LeftPane.Diagnosis
{
    using Ralrarex.Common.PluginInterfaces.AddOn;
    using Ralrarex.Common.PluginInterfaces;
    using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
    using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Remote;
    using Ralrarex.Plugins.Sensors.SELTETOR.Docs;
    using Ralrarex.Plugins.Sensors.SELTETOR.Help;
    using Ralrarex.Visuals.HelpTip.Service;
    using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
    using Ralrarex.Visuals.SensorPlugin.Groups;
    using Ralrarex.Common.Utils;
    using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;

    public class RemoteOperationGroupViewModel : DeviceGroupBaseViewModel<SELTETORDeviceModelBase>
    {
        public RemoteOperationGroupViewModel(IDeviceModelManager deviceModelManager, IHelpTipServiceAllocator helpTipServiceAllocator)
            : base(deviceModelManager)
        {
            // The help id is assigned to the group object itself, and none of the components added
            // later gets its own help id.
            helpTipServiceAllocator.Assign(this, HelpIds.RemoteOperation);
        }

        #region Public Properties

        public override string DisplayName => GroupTitles.RemoteOperation;

        public override int SortingIndex => 0;

        #endregion

        /// <summary>
        /// The check uses `is`, so it also accepts any subclass of DiagnosisDocViewModel; the item
        /// argument is ignored, and every other document yields false.
        /// </summary>
        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            return doc is DiagnosisDocViewModel;
        }

        protected override void InitializeDeviceGroupComponents()
        {
            // States are passed Enabled then Disabled, matching the sensitivity toggle;
            // swapping them changes which state each toggle position writes.
            AddComponent(new DeviceGroupTextAndToggleSwitchViewModel(DeviceModel.GetParameter<IRemoteSignalEnableParameter>(), RemoteSignalEnableParameter.States.Enabled, RemoteSignalEnableParameter.States.Disabled));
            // The selection and value editors are added after the toggle, in that order.
            AddComponent(new DeviceGroupTextAndComboBoxViewModel(DeviceModel.GetParameter<IRemoteSignalSelectionParameter>()));
            AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<IRemoteSignalValueParameter>()));
        }
    }
}
