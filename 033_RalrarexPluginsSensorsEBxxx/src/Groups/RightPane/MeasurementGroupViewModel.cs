/*
 * Builds the measurement group on the alternative pane of EBxxx device documents. When its
 * components are initialized, it first looks up the speed-unit parameter and observes it if the
 * device model has one. It then adds a value view model for the speed signal and one for the
 * position signal, each only if the model offers that signal. The speed view takes its unit from
 * the parameter. SpeedUnitChanged copies that unit again on each parameter change, so the
 * displayed unit follows the device setting.
 */
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Encoder;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Plugins.Sensors.EBxxx.Groups.RightPane.MeasurementValue;

namespace Ralrarex.Plugins.Sensors.EBxxx.Groups.RightPane
{
    public class MeasurementGroupViewModel : DeviceGroupBaseViewModel<EBxxxDeviceModelBase>
    {
        private ISpeedUnitParameter _speedUnitParameter;
        private MeasurementValueViewModel _speedUnitVm;

        public MeasurementGroupViewModel(IDeviceModelManager deviceModelManager)
            : base(deviceModelManager)
        {
        }

        public override string DisplayName => GroupTitles.Measurement;

        public override int SortingIndex => 0;

        public override bool IsOnAlternativePane => true;


        /// <summary>
        /// Matching depends only on the document's type; the item argument is not consulted, so
        /// every EBxxx device document gets this group.
        /// </summary>
        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            return doc is DeviceDocBaseViewModel<EBxxxDeviceModelBase>;
        }

        protected override void InitializeDeviceGroupComponents()
        {
            // This step has to come before the speed signal block, because that block reads the
            // unit from the field set here.
            if (DeviceModel.HasParameter<SpeedUnitParameter>())
            {
                // Registering the parameter with SpeedUnitChanged as callback is what keeps the
                // speed unit in step after the initial copy below.
                _speedUnitParameter = AddToObservedParameters(DeviceModel.GetParameter<SpeedUnitParameter>(),
                    SpeedUnitChanged);
            }

            if (DeviceModel.HasSignal<SpeedValueSignal>())
            {
                _speedUnitVm = AddComponent(new MeasurementValueViewModel(
                    DeviceModel.GetSignal<SpeedValueSignal>(),
                    "Speed:"));
                _speedUnitVm.Unit = _speedUnitParameter.Unit;
            }

            if (DeviceModel.HasSignal<PositionValueSignal>())
            {
                // Position has no unit parameter, so its unit is fixed at Steps when created and
                // never changes afterwards.
                var measurementValue = AddComponent(new MeasurementValueViewModel(
                DeviceModel.GetSignal<PositionValueSignal>(),
                "Position:")
                {
                    Unit = Common.Utils.Unit.Steps
                });
            }
        }

        /// <summary>
        /// Runs on each change of the observed speed-unit parameter and reads the unit from the
        /// parameter itself, not from the event arguments.
        /// </summary>
        private void SpeedUnitChanged(object sender, ValueChangedEventArgs<object> e)
        {
            _speedUnitVm.Unit = _speedUnitParameter.Unit;
        }
    }
}
