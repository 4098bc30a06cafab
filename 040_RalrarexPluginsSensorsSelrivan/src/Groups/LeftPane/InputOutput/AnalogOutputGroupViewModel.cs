/*
 * Builds the analog-output group for input/output documents: text boxes for the four distance and
 * output limits, two teach buttons, and radio buttons for the teach mode.
 * InitializeDeviceGroupComponents also caches the scaled measurement signal in _signal. TeachMin
 * and TeachMax later read its unscaled value on a worker thread and hand it, with the matching
 * command, parameters and bounds, to one shared AnalogOutputTeachHelper. That helper was built
 * with the notification service.
 */
using System.Threading.Tasks;
using Ralrarex.Common.Notifications;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.Signals;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.AnalogOutput;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Analog;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Analog.Maximum;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Analog.Minimum;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Mdc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Measurement;
using Ralrarex.Plugins.Sensors.Selrivan.DeviceModelAdditions;
using Ralrarex.Plugins.Sensors.Selrivan.Docs.Bases.InputOutput;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SwitchingSignalChannels.TeachHelper;

namespace Ralrarex.Plugins.Sensors.Selrivan.Groups.LeftPane.InputOutput
{
    public class AnalogOutputGroupViewModel : DeviceGroupBaseViewModel<SelrivanDeviceModelBase>
    {
        private readonly AnalogOutputTeachHelper _teachHelper;
        /// <summary>
        /// Stays null until InitializeDeviceGroupComponents runs. It also stays null afterwards
        /// when the device has no measurement-value signal or its base signal is not a
        /// ScaledSignal&lt;int&gt;; both teach methods then pass NaN.
        /// </summary>
        private ScaledSignal<int> _signal;

        public AnalogOutputGroupViewModel(IDeviceModelManager deviceModelManager, INotificationService notificationService) : base(deviceModelManager)
        {
            _teachHelper = new AnalogOutputTeachHelper(notificationService);
        }

        public override string DisplayName => GroupTitles.AnalogOutput;
        public override int SortingIndex => 12;
        
        /// <summary>
        /// Unlike the input scale group, this one also requires the document's device model to
        /// carry an AnalogOutputAddition, so devices without it never show the group.
        /// </summary>
        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            return doc is InputOutputDocViewModelBase docViewModel
                && docViewModel.DeviceModel.HasAddition<AnalogOutputAddition>();
        }

        protected override void InitializeDeviceGroupComponents()
        {
            var teachValuesSection = AddSection(new DeviceGroupSectionViewModel("Teach values"));
            
            teachValuesSection.AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<AnalogOutputMinDistanceValueParameter>()));
            teachValuesSection.AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<AnalogOutputMaxDistanceValueParameter>()));
            teachValuesSection.AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<AnalogOutputMinValueLongParameter>()));
            teachValuesSection.AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<AnalogOutputMaxValueLongParameter>()));

            teachValuesSection.AddComponent(new DeviceGroupButtonViewModel("Teach min. distance out", TeachMin));
            teachValuesSection.AddComponent(new DeviceGroupButtonViewModel("Teach max. distance out", TeachMax));

            var teachModeSection = AddSection(new DeviceGroupSectionViewModel("Teach mode"));
            
            teachModeSection.AddComponent(new DeviceGroupRadioButtonsViewModel(DeviceModel.GetParameter<AnalogOutputTeachModeParameter>()));

            _signal = DeviceModel.GetSignal<IMeasurementValueSignal>()?.BaseSignal as ScaledSignal<int>;
        }

        /// <summary>
        /// Teaches the minimum distance point; the returned task runs the whole teach off the
        /// calling thread. It passes 0 and the current maximum distance value as the final two
        /// helper arguments.
        /// </summary>
        private Task TeachMin()
        {
            return Task.Run(() =>
            {
                // Checked inside the task: with no device model or no analog-output addition, the
                // task completes without sending a command or notifying.
                if (DeviceModel == null || !DeviceModel.HasAddition<AnalogOutputAddition>())
                {
                    return;
                }

                // Refreshes the maximum distance parameter first, because its Value is read below
                // as the last argument to the helper.
                DeviceModel.GetParameter<AnalogOutputMaxDistanceValueParameter>().UpdateIfDynamicOrNotInSync();
                
                // A missing or NaN signal yields NaN instead of a reading; for example, with no
                // scaled signal cached, unscaledDistance is NaN and the helper receives that.
                var unscaledDistance = _signal == null || _signal.IsNaN
                    ? double.NaN
                    : _signal.UnscaledValue;
                
                _teachHelper.TeachAnalogOutput(
                    DeviceModel.GetCommand<TeachAnalogOutputMinDistanceCommand>(),
                    DeviceModel.GetParameter<AnalogOutputMinDistanceValueParameter>(),
                    DeviceModel.GetParameter<IMdcSourceParameter>(),
                    unscaledDistance,
                    0d,
                    DeviceModel.GetParameter<AnalogOutputMaxDistanceValueParameter>().Value);
            });
        }
        
        /// <summary>
        /// Mirror of TeachMin: sends the max-distance command and targets the max distance
        /// parameter. It passes the current min distance value and the constant 32759 as the final
        /// two arguments.
        /// </summary>
        private Task TeachMax()
        {
            return Task.Run(() =>
            {
                if (DeviceModel == null || !DeviceModel.HasAddition<AnalogOutputAddition>())
                {
                    return;
                }

                // Here the minimum distance parameter is refreshed instead, since its Value feeds
                // the helper call below.
                DeviceModel.GetParameter<AnalogOutputMinDistanceValueParameter>().UpdateIfDynamicOrNotInSync();
                
                var unscaledDistance = _signal == null || _signal.IsNaN
                    ? double.NaN
                    : _signal.UnscaledValue;
                
                _teachHelper.TeachAnalogOutput(
                    DeviceModel.GetCommand<TeachAnalogOutputMaxDistanceCommand>(),
                    DeviceModel.GetParameter<AnalogOutputMaxDistanceValueParameter>(),
                    DeviceModel.GetParameter<IMdcSourceParameter>(),
                    unscaledDistance,
                    DeviceModel.GetParameter<AnalogOutputMinDistanceValueParameter>().Value,
                    32759d);
            });
        }
    }
}
