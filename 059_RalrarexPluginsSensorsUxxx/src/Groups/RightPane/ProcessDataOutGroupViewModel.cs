/*
 * Adds toggle-switch rows for three outgoing signals (find me, trigger and transducer), each only
 * when the device model has that signal attached, so a device with none of them gets an empty
 * group. The group is shown on the same eight document types as the other right-pane groups. It is
 * flagged to sit at the bottom and has the highest sorting index of these groups, 100.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals;
using Ralrarex.Plugins.Sensors.Uxxx.Docs.Bases;
using Ralrarex.Plugins.Sensors.Uxxx.Docs.Bases.InputOutput;
using Ralrarex.Plugins.Sensors.Uxxx.Docs.Bases.SwitchingSignalChannels;
using Ralrarex.Plugins.Sensors.Uxxx.Docs.Parametrization.SubDocs;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;

namespace Ralrarex.Plugins.Sensors.Uxxx.Groups.RightPane
{
    public class ProcessDataOutGroupViewModel : DeviceGroupBaseViewModel<UxxxDeviceModelBase>
    {
        public ProcessDataOutGroupViewModel(IDeviceModelManager deviceModelManager)
            : base(deviceModelManager)
        {
        }

        public override string DisplayName => Common.SensorPlugin.TitleTemplates.GroupTitles.ProcessDataOut;

        public override bool IsOnBottom => true;

        public override bool IsOnAlternativePane => true;

        public override int SortingIndex => 100;

        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            return doc is Ssc1DocViewModelBase ||
                doc is Ssc2DocViewModelBase ||
                doc is Ssc4DocViewModelBase ||
                doc is DataAcquisitionDocViewModelBase ||
                doc is InputOutputDocViewModelBase ||
                doc is LocalUserInterfaceDocViewModelBase ||
                doc is SaveAndRestoreParametersDocViewModel ||
                doc is Docs.CmDocViewModel;
        }

        /// <summary>
        /// The order of the three checks fixes the order of the rows. The labels are fixed English
        /// strings rather than title templates.
        /// </summary>
        protected override void InitializeDeviceGroupComponents()
        {
            // Find me
            if (DeviceModel.IsSignalAttached<IFindMeSignal>())
            {
                var findMeSignal = DeviceModel.GetSignal<IFindMeSignal>();
                AddComponent(new DeviceGroupTextAndToggleSwitchViewModel("Find me", findMeSignal, false));
            }

            // Trigger
            if (DeviceModel.IsSignalAttached<ITriggerSignal>())
            {
                var triggerSignal = DeviceModel.GetSignal<ITriggerSignal>();
                AddComponent(new DeviceGroupTextAndToggleSwitchViewModel("Trigger", triggerSignal, false));
            }

            // Transducer
            if (DeviceModel.IsSignalAttached<ITransducerSignal>())
            {
                var transducerSignal = DeviceModel.GetSignal<ITransducerSignal>();
                // Transducer is the only switch built with true as the last constructor argument,
                // while the other two pass false.
                AddComponent(new DeviceGroupTextAndToggleSwitchViewModel("Transducer", transducerSignal, true));
            }
        }
    }
}
