/*
 * Builds the offset and taring teach-in group for sensor-adjustment documents. It holds a combo
 * box for the average filter-length mode and a text box for the process-value offset. The offset
 * editor is kept in a field so that its unit can follow the process-value unit parameter.
 * Initialization sets the unit once and registers a change handler that reapplies it on every
 * later change.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Misc;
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
    using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Filter.Length;

    public class TeachInOffsetTaringGroupViewModel : DeviceGroupBaseViewModel<SELTETORDeviceModelBase>
    {
        public TeachInOffsetTaringGroupViewModel(IDeviceModelManager deviceModelManager, IHelpTipServiceAllocator helpTipServiceAllocator)
            : base(deviceModelManager)
        {
            helpTipServiceAllocator.Assign(this, HelpIds.TeachInOffsetTaring);
        }

        #region Public Properties

        public override string DisplayName => GroupTitles.TeachInOffsetTaring;

        /// <summary>
        /// The sensitivity group, which is shown for the same document type, uses index 3.
        /// </summary>
        public override int SortingIndex => 2;

        #endregion

        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            // Any subclass of SensorAdjustmentDocViewModelBase matches, and the item argument is
            // ignored.
            return doc is SensorAdjustmentDocViewModelBase;
        }

        protected override void InitializeDeviceGroupComponents()
        {
            AddComponent(new DeviceGroupTextAndComboBoxViewModel(DeviceModel.GetParameter<IAverageFilterLengthModeParameter>()));

            // The offset editor is stored so that its Unit can be rewritten later; the
            // filter-length editor is not stored and is unaffected by unit changes.
            _processValueOffsetVm = AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<IProcessValueOffsetParameter>()));

            // This has to follow the assignment of _processValueOffsetVm, since the next line
            // writes its Unit.
            _processValueUnitParameter = AddToObservedParameters(DeviceModel.GetParameter<ICsProcessValueUnitParameter>(), ProcessValueUnitParameter_ValueChanged);
            // The current unit is applied immediately, because the handler only covers later
            // changes.
            UpdateUnitOnProcessValueVms(_processValueUnitParameter.ActualUnit);
        }

        /// <summary>
        /// This field stays null until InitializeDeviceGroupComponents has run.
        /// </summary>
        private DeviceGroupTextAndTextBoxViewModel _processValueOffsetVm;
        private ICsProcessValueUnitParameter _processValueUnitParameter;


        private void UpdateUnitOnProcessValueVms(Unit unit)
        {
            // The offset editor is the only one here whose unit tracks the process value.
            _processValueOffsetVm.Unit = unit;
        }

        private void ProcessValueUnitParameter_ValueChanged(object sender, ValueChangedEventArgs<object> e)
        {
            // The event arguments are ignored, and ActualUnit is reread from the stored parameter.
            UpdateUnitOnProcessValueVms(_processValueUnitParameter.ActualUnit);
        }
    }
}
