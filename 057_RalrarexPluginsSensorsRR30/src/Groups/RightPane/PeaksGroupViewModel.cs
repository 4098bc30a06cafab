/*
 * Builds the Peaks group on the alternative pane for every RR30 device document.
 * IsGroupAssociatedWith accepts any document derived from
 * DeviceDocBaseViewModel<RR30DeviceModelBase>. InitializeDeviceGroupComponents then adds five
 * sections, Peak 0 through Peak 4, and each section pairs the amplitude signal and the distance
 * signal of its peak. Unlike FftDataGroupViewModel and ReflectorAmplitudeGroupViewModel, this
 * group checks no device model, so model 5007 also gets all five sections.
 */
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Peak.Amplitude;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Peak.Distance;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;

namespace Ralrarex.Plugins.Sensors.RR30.Groups.RightPane
{
    public class PeaksGroupViewModel : DeviceGroupBaseViewModel<RR30DeviceModelBase>
    {
        public PeaksGroupViewModel(IDeviceModelManager deviceModelManager) : base(deviceModelManager) { }

        public override string DisplayName => GroupTitles.Peaks;
        public override int SortingIndex => 2;
        public override bool IsOnAlternativePane => true;

        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            // Any RR30 model's device document qualifies; the item argument is not consulted.
            return doc is DeviceDocBaseViewModel<RR30DeviceModelBase>;
        }

        protected override void InitializeDeviceGroupComponents()
        {
            // Each section is attached with AddComponent rather than AddSection, and the returned
            // section then receives its two signal components. Each component is constructed with
            // true as its second argument.
            var peak0Section = this.AddComponent(new DeviceGroupSectionViewModel(displayName: "Peak 0"));
            peak0Section.AddComponent(new DeviceGroupTextAndTextBlockSignalViewModel(
                DeviceModel.GetSignal<IPeak0AmplitudeSignal>(), true));
            peak0Section.AddComponent(new DeviceGroupTextAndTextBlockSignalViewModel(
                DeviceModel.GetSignal<IPeak0DistanceSignal>(), true));

            // The following blocks differ only in the peak index and the signal interfaces
            // requested, so the amplitude and distance of one peak always sit in the same section.
            var peak1Section = this.AddComponent(new DeviceGroupSectionViewModel(displayName: "Peak 1"));
            peak1Section.AddComponent(new DeviceGroupTextAndTextBlockSignalViewModel(
                DeviceModel.GetSignal<IPeak1AmplitudeSignal>(), true));
            peak1Section.AddComponent(new DeviceGroupTextAndTextBlockSignalViewModel(
                DeviceModel.GetSignal<IPeak1DistanceSignal>(), true));

            var peak2Section = this.AddComponent(new DeviceGroupSectionViewModel(displayName: "Peak 2"));
            peak2Section.AddComponent(new DeviceGroupTextAndTextBlockSignalViewModel(
                DeviceModel.GetSignal<IPeak2AmplitudeSignal>(), true));
            peak2Section.AddComponent(new DeviceGroupTextAndTextBlockSignalViewModel(
                DeviceModel.GetSignal<IPeak2DistanceSignal>(), true));

            var peak3Section = this.AddComponent(new DeviceGroupSectionViewModel(displayName: "Peak 3"));
            peak3Section.AddComponent(new DeviceGroupTextAndTextBlockSignalViewModel(
                DeviceModel.GetSignal<IPeak3AmplitudeSignal>(), true));
            peak3Section.AddComponent(new DeviceGroupTextAndTextBlockSignalViewModel(
                DeviceModel.GetSignal<IPeak3DistanceSignal>(), true));

            var peak4Section = this.AddComponent(new DeviceGroupSectionViewModel(displayName: "Peak 4"));
            peak4Section.AddComponent(new DeviceGroupTextAndTextBlockSignalViewModel(
                DeviceModel.GetSignal<IPeak4AmplitudeSignal>(), true));
            peak4Section.AddComponent(new DeviceGroupTextAndTextBlockSignalViewModel(
                DeviceModel.GetSignal<IPeak4DistanceSignal>(), true));
        }
    }
}
