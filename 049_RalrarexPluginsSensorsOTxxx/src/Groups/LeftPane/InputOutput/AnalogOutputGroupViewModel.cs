/*
 * Builds the "Analog output" group on input/output documents of devices that have an analog-output
 * minimum process value. The group holds text boxes for the minimum and maximum process values and
 * output values, two teach buttons and an alarm-mode radio section. Initialization also caches the
 * measurement signal, which the teach actions read for the current unscaled reading. Each teach
 * action runs on a background task and refreshes the parameter for the opposite end. It then hands
 * the command, the target parameter, an optional MDC source, the reading and a min/max pair to
 * AnalogOutputTeachHelper.
 */
using System.Threading.Tasks;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Analog.Alarm;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Analog.Maximum;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Analog.Minimum;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Mdc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Measurement;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.AnalogOutput;
using Ralrarex.Common.Signals;
using Ralrarex.Plugins.Sensors.OTxxx.Docs.Bases.InputOutput;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SwitchingSignalChannels.TeachHelper;
using Ralrarex.Common.Notifications;

namespace Ralrarex.Plugins.Sensors.OTxxx.Groups.LeftPane.InputOutput
{
    public class AnalogOutputGroupViewModel : DeviceGroupBaseViewModel<OTxxxDeviceModelBase>
    {
        private readonly AnalogOutputTeachHelper _teachHelper;
        /// <summary>
        /// This is null until InitializeDeviceGroupComponents runs, and also null when the
        /// measurement signal is missing or its BaseSignal is not a ScaledSignal&lt;int&gt;; the
        /// teach actions turn a null signal into NaN.
        /// </summary>
        private ScaledSignal<int> _signal;

        public AnalogOutputGroupViewModel(IDeviceModelManager deviceModelManager, INotificationService notificationService) :
            base(deviceModelManager)
        {
            _teachHelper = new AnalogOutputTeachHelper(notificationService);
        }

        public override string DisplayName => GroupTitles.AnalogOutput;

        public override int SortingIndex => 0;

        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            // The null-conditional with == true makes a document without a device model yield
            // false instead of throwing.
            return doc is InputOutputDocViewModelBase inputOutputDocViewModel &&
                inputOutputDocViewModel.DeviceModel?.HasParameter<AnalogOutputMinProcessValueParameter>() == true;
        }

        protected override void InitializeDeviceGroupComponents()
        {         
            // The other parameters below are fetched without HasParameter checks; the association
            // test only checks for the minimum process value parameter.
            AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<AnalogOutputMinProcessValueParameter>()));
            AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<AnalogOutputMaxProcessValueParameter>()));
            AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<AnalogOutputMinValueLongParameter>()));
            AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<AnalogOutputMaxValueLongParameter>()));
            AddComponent(new DeviceGroupButtonViewModel("Teach min. distance", TeachMinDistance));
            AddComponent(new DeviceGroupButtonViewModel("Teach max. distance", TeachMaxDistance));
            var alarmModeSection = AddSection(new DeviceGroupSectionViewModel("Alarm Mode"));
            alarmModeSection.AddComponent(new DeviceGroupRadioButtonsViewModel(DeviceModel.GetParameter<AnalogOutputAlarmModeParameter>()));

            var measurmentSignal = DeviceModel.GetSignal<IMeasurementValueSignal>();
            _signal = measurmentSignal?.BaseSignal as ScaledSignal<int>;
        }

        private Task TeachMinDistance()
        {
            // Task.Run moves the parameter refresh and the teach call off the calling thread.
            return Task.Run(() =>
            {
                var distanceRange = DeviceModel.GetDistanceRange().Item1;
                var maxParameter = DeviceModel.GetParameter<AnalogOutputMaxProcessValueParameter>();
                // The maximum is refreshed before its Value is read below as the max-side
                // argument.
                maxParameter.UpdateIfDynamicOrNotInSync();
                // A missing or NaN signal is passed as double.NaN; otherwise the unscaled value is
                // used, not the scaled one.
                var teachSignal = _signal == null || _signal.IsNaN ? double.NaN : _signal.UnscaledValue;
                IMdcSourceParameter mdcSourceParameter = null;
                if (DeviceModel.HasParameter<IMdcSourceParameter>())
                {
                    mdcSourceParameter = DeviceModel.GetParameter<IMdcSourceParameter>();
                }
                // For the minimum teach, the min-side argument is the lower end of the range
                // (Item1) divided by the minimum parameter's Factor, for example 100 / 10 gives
                // 10. The max-side argument is the maximum parameter's value.
                _teachHelper.TeachAnalogOutput(DeviceModel.GetCommand<TeachAnalogOutputMinDistanceCommand>(), DeviceModel.GetParameter<AnalogOutputMinProcessValueParameter>(), mdcSourceParameter, teachSignal,
                    distanceRange / DeviceModel.GetParameter<AnalogOutputMinProcessValueParameter>().Factor, maxParameter.Value);
            });
        }

        private Task TeachMaxDistance()
        {
            return Task.Run(() =>
            {
                var distanceRange = DeviceModel.GetDistanceRange().Item2;
                var minParameter = DeviceModel.GetParameter<AnalogOutputMinProcessValueParameter>();
                minParameter.UpdateIfDynamicOrNotInSync();
                var teachSignal = _signal == null || _signal.IsNaN ? double.NaN : _signal.UnscaledValue;
                IMdcSourceParameter mdcSourceParameter = null;
                if (DeviceModel.HasParameter<IMdcSourceParameter>())
                {
                    mdcSourceParameter = DeviceModel.GetParameter<IMdcSourceParameter>();
                }
                // This mirrors the minimum teach. The min-side argument is the minimum parameter's
                // value, and the max-side argument is the upper end of the range (Item2) divided
                // by the maximum parameter's Factor, so the pair is ordered min first in both
                // actions.
                _teachHelper.TeachAnalogOutput(DeviceModel.GetCommand<TeachAnalogOutputMaxDistanceCommand>(), DeviceModel.GetParameter<AnalogOutputMaxProcessValueParameter>(), mdcSourceParameter, teachSignal,
                    minParameter.Value, distanceRange / DeviceModel.GetParameter<AnalogOutputMaxProcessValueParameter>().Factor);
            });
        }
    }
}
