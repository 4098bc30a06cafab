/*
 * Shows reflector amplitudes for RR30 model 5007 on the alternative pane of
 * switching-signal-channel documents. The group accepts Ssc1, Ssc2 and Ssc4 document view models.
 * For model 5007 it adds two ReflectorAmplitudeViewModel entries fed by the Peak 0 and Peak 1
 * amplitude signals, and every other model leaves the group empty.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Peak.Amplitude;
using Ralrarex.Plugins.Sensors.RR30.Docs.Bases.SwitchingSignalChannels;
using Ralrarex.Visuals.SensorPlugin.Groups;

namespace Ralrarex.Plugins.Sensors.RR30.Groups.RightPane
{
    public class ReflectorAmplitudeGroupViewModel : DeviceGroupBaseViewModel<RR30DeviceModelBase>
    {
        public ReflectorAmplitudeGroupViewModel(IDeviceModelManager deviceModelManager) : base(deviceModelManager) { }

        public override string DisplayName => GroupTitles.Measurement;
        public override int SortingIndex => 0;
        public override bool IsOnAlternativePane => true;

        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            // Only documents derived from these three base types match; any other document,
            // including other RR30 documents, gets no group.
            return doc is Ssc1DocViewModelBase ||
                   doc is Ssc2DocViewModelBase ||
                   doc is Ssc4DocViewModelBase;
        }

        protected override void InitializeDeviceGroupComponents()
        {
            if (DeviceModel is not RR30DeviceModel5007) { return; }

            // The Peak 0 amplitude is labelled reflector 1 and Peak 1 is labelled reflector 2, so
            // each label number is one above its signal index.
            AddComponent(new ReflectorAmplitudeViewModel.ReflectorAmplitudeViewModel(DeviceModel
                .GetSignal<IPeak0AmplitudeSignal>(), "Amplitude reflector 1"));
            AddComponent(new ReflectorAmplitudeViewModel.ReflectorAmplitudeViewModel(DeviceModel
                .GetSignal<IPeak1AmplitudeSignal>(), "Amplitude reflector 2"));
        }
    }
}
