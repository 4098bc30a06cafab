/*
 * Builds the analog-output group as four titled sections: signal selection, signal adjustment,
 * signal limits and signal alarm. Each section gets its own help tip and one or more parameter
 * editors. Because the sections are created during InitializeDeviceGroupComponents rather than in
 * the constructor, the help-tip allocator is kept in a field until then. The group also observes
 * the process-value unit parameter. The min and max process-value editors are stored so that their
 * displayed unit can be set once during initialization and again whenever that parameter reports a
 * change.
 */
namespace Ralrarex.Plugins.Sensors.SELTETOR.Groups.LeftPane.InputOutput
{
    using Ralrarex.Common.PluginInterfaces.AddOn;
    using Ralrarex.Common.PluginInterfaces;
    using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
    using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.ProcessValueAdjustment.Customer;
    using Ralrarex.Plugins.Sensors.SELTETOR.Help;
    using Ralrarex.Visuals.HelpTip.Service;
    using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
    using Ralrarex.Visuals.SensorPlugin.Groups;
    using Ralrarex.Common.Utils;
    using Ralrarex.Plugins.Sensors.SELTETOR.Docs.Bases;
    using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
    using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Analog;
    using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Analog.Alarm;
    using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Analog.Minimum;
    using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Analog.Maximum;

    public class AnalogOutputGroupViewModel : DeviceGroupBaseViewModel<SELTETORDeviceModelBase>
    {
        /// <summary>
        /// The allocator is kept because help ids are assigned per section during initialization,
        /// not to the group in the constructor.
        /// </summary>
        private readonly IHelpTipServiceAllocator _helpTipServiceAllocator;

        public AnalogOutputGroupViewModel(IDeviceModelManager deviceModelManager, IHelpTipServiceAllocator helpTipServiceAllocator)
            : base(deviceModelManager)
        {
            _helpTipServiceAllocator = helpTipServiceAllocator;
        }

        #region Public Properties

        public override string DisplayName => GroupTitles.AnalogOutput;

        public override int SortingIndex => 1;

        #endregion

        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            // Any document deriving from AnalogOutputDocViewModelBase gets this group, and the
            // item argument is not consulted.
            return doc is AnalogOutputDocViewModelBase;
        }

        protected override void InitializeDeviceGroupComponents()
        {
            // Components go into the section returned by AddSection, not into the group directly.
            // The sections are added in the order selection, adjustment, limits, alarm.
            var signalSelectionSection = AddSection(new DeviceGroupSectionViewModel("Signal selection"));
            _helpTipServiceAllocator.Assign(signalSelectionSection, HelpIds.SignalSelection);

            signalSelectionSection.AddComponent(new DeviceGroupTextAndComboBoxViewModel(DeviceModel.GetParameter<IAnalogOutputSourceParameter>()));

            var signalAdjustmentSection = AddSection(new DeviceGroupSectionViewModel("Signal adjustment"));
            _helpTipServiceAllocator.Assign(signalAdjustmentSection, HelpIds.SignalAdjustment);

            // Only these two editors are stored, since they are the only ones whose Unit is
            // rewritten on unit changes; the float min/max editors below are never touched by the
            // unit handler.
            _analogOutputMinProcessValueVm = signalAdjustmentSection.AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<IAnalogOutputMinProcessValueParameter>()));
            _analogOutputMaxProcessValueVm = signalAdjustmentSection.AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<IAnalogOutputMaxProcessValueParameter>()));

            signalAdjustmentSection.AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<IAnalogOutputMinValueFloatParameter>()));
            signalAdjustmentSection.AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<IAnalogOutputMaxValueFloatParameter>()));

            var signalLimitsSection = AddSection(new DeviceGroupSectionViewModel("Signal limits"));
            _helpTipServiceAllocator.Assign(signalLimitsSection, HelpIds.SignalLimits);

            signalLimitsSection.AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<IAnalogOutputMinValidVoltageParameter>()));
            signalLimitsSection.AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<IAnalogOutputMaxValidVoltageParameter>()));

            var signalAlarmSection = AddSection(new DeviceGroupSectionViewModel("Signal alarm"));
            _helpTipServiceAllocator.Assign(signalAlarmSection, HelpIds.SignalAlarm);

            signalAlarmSection.AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<IAnalogOutputAlarmVoltageParameter>()));

            // The handler is registered and the returned parameter is kept for later rereads. This
            // step has to follow the assignment of both process-value editors, because the next
            // line writes their Unit and a still-null field would throw a NullReferenceException.
            _processValueUnitParameter = AddToObservedParameters(DeviceModel.GetParameter<ICsProcessValueUnitParameter>(), ProcessValueUnitParameter_ValueChanged);
            // The current unit is applied right away instead of waiting for a change event, so
            // both editors show ActualUnit as soon as the group is built.
            UpdateUnitOnProcessValueVms(_processValueUnitParameter.ActualUnit);
        }

        /// <summary>
        /// These fields stay null until InitializeDeviceGroupComponents has assigned them.
        /// </summary>
        DeviceGroupTextAndTextBoxViewModel _analogOutputMaxProcessValueVm;
        DeviceGroupTextAndTextBoxViewModel _analogOutputMinProcessValueVm;
        private ICsProcessValueUnitParameter _processValueUnitParameter;


        /// <summary>
        /// Both editors receive the same unit, so the minimum and maximum process values always
        /// display matching units.
        /// </summary>
        private void UpdateUnitOnProcessValueVms(Unit unit)
        {
            _analogOutputMinProcessValueVm.Unit = unit;
            _analogOutputMaxProcessValueVm.Unit = unit;
        }

        /// <summary>
        /// The sender and the new value in e are not used; the unit is reread from the stored
        /// parameter's ActualUnit each time.
        /// </summary>
        private void ProcessValueUnitParameter_ValueChanged(object sender, ValueChangedEventArgs<object> e)
        {
            UpdateUnitOnProcessValueVms(_processValueUnitParameter.ActualUnit);
        }
    }
}
