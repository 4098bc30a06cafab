/*
 * Builds the sensitivity teach-in group for sensor-adjustment documents. It holds an enable toggle
 * and a text box for the process-value sensitivity. The sensitivity editor is kept in a field so
 * that its unit tracks the process-value unit parameter. Initialization sets the unit once and
 * registers a handler that reapplies it whenever the parameter changes.
 */
namespace Ralrarex.Plugins.Sensors.SELTETOR.Groups.LeftPane.SensorAdjustment
{
    using Ralrarex.Common.PluginInterfaces.AddOn;
    using Ralrarex.Common.PluginInterfaces;
    using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
    using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.ProcessValue;
    using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.ProcessValueAdjustment.Customer;
    using Ralrarex.Plugins.Sensors.SELTETOR.Help;
    using Ralrarex.Visuals.HelpTip.Service;
    using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
    using Ralrarex.Visuals.SensorPlugin.Groups;
    using Ralrarex.Common.Utils;
    using Ralrarex.Plugins.Sensors.SELTETOR.Docs.Bases;
    using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;

    public class TeachInSensitivityGroupViewModel : DeviceGroupBaseViewModel<SELTETORDeviceModelBase>
    {
        public TeachInSensitivityGroupViewModel(IDeviceModelManager deviceModelManager, IHelpTipServiceAllocator helpTipServiceAllocator)
            : base(deviceModelManager)
        {
            helpTipServiceAllocator.Assign(this, HelpIds.TeachInSensitivity);
        }

        #region Public Properties

        public override string DisplayName => GroupTitles.TeachInSensitivity;

        /// <summary>
        /// The offset/taring group, shown for the same document type, uses index 2.
        /// </summary>
        public override int SortingIndex => 3;

        #endregion

        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            // Any subclass of SensorAdjustmentDocViewModelBase matches, and the item argument is
            // ignored.
            return doc is SensorAdjustmentDocViewModelBase;
        }

        protected override void InitializeDeviceGroupComponents()
        {
            // Enabled is passed before Disabled, in the same order as the remote-signal toggle.
            AddComponent(new DeviceGroupTextAndToggleSwitchViewModel(DeviceModel.GetParameter<IProcessValueSensitivityEnableParameter>(), ProcessValueSensitivityEnableParameter.States.Enabled, ProcessValueSensitivityEnableParameter.States.Disabled));

            // The sensitivity editor is stored because the unit handler rewrites its Unit; the
            // toggle is never changed afterwards.
            _processValueSensitivityVm = AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<IProcessValueSensitivityParameter>()));

            // This has to come after _processValueSensitivityVm is assigned, because the next line
            // writes its Unit.
            _processValueUnitParameter = AddToObservedParameters(DeviceModel.GetParameter<ICsProcessValueUnitParameter>(), ProcessValueUnitParameter_ValueChanged);
            // The current unit is applied right away, since the handler only reacts to later
            // changes.
            UpdateUnitOnProcessValueVms(_processValueUnitParameter.ActualUnit);
        }

        /// <summary>
        /// This field is null until InitializeDeviceGroupComponents assigns it.
        /// </summary>
        private DeviceGroupTextAndTextBoxViewModel _processValueSensitivityVm;
        private ICsProcessValueUnitParameter _processValueUnitParameter;


        private void UpdateUnitOnProcessValueVms(Unit unit)
        {
            _processValueSensitivityVm.Unit = unit;
        }

        private void ProcessValueUnitParameter_ValueChanged(object sender, ValueChangedEventArgs<object> e)
        {
            // The sender and event arguments are ignored, and ActualUnit is reread from the stored
            // parameter.
            UpdateUnitOnProcessValueVms(_processValueUnitParameter.ActualUnit);
        }
    }
}
