/*
 * Builds the FFT data group of the left pane for RR30 signal-processing documents.
 * IsGroupAssociatedWith decides which documents get the group, and InitializeDeviceGroupComponents
 * fills it with three sections of components bound to parameters fetched from DeviceModel by
 * interface type. Model 5007 is left with an empty group here, the reverse of
 * ReflectorAmplitudeGroupViewModel, which only fills itself for 5007.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.FFT;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Peak;
using Ralrarex.Plugins.Sensors.RR30.Docs.Bases;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;

namespace Ralrarex.Plugins.Sensors.RR30.Groups.LeftPane.SignalProcessing
{
    public class FftDataGroupViewModel : DeviceGroupBaseViewModel<RR30DeviceModelBase>
    {
        public FftDataGroupViewModel(IDeviceModelManager deviceModelManager) : base(deviceModelManager) { }

        public override string DisplayName => GroupTitles.FftData;
        public override int SortingIndex => 2;

        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            // The item argument is ignored; any document deriving from
            // SignalProcessingDocViewModelBase qualifies, whichever RR30 model it shows.
            return doc is SignalProcessingDocViewModelBase;
        }

        protected override void InitializeDeviceGroupComponents()
        {
            // Returning before any AddSection call leaves the group with no sections for model
            // 5007.
            if (DeviceModel is RR30DeviceModel5007) { return; }

            var counterGroup = AddSection(new DeviceGroupEmptySectionViewModel());
            counterGroup.AddComponent(new DeviceGroupTextAndTextBlockParameterNumericViewModel(
                DeviceModel.GetParameter<IFftNumberOfDataSamplesParameter>()));

            // Range start uses a text-box component, while range end and every other entry in this
            // group use the numeric text-block component.
            var rangeSection = AddSection(new DeviceGroupSectionViewModel(displayName: "Range"));
            rangeSection.AddComponent(
                new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<IFftRangeStartParameter>()));
            rangeSection.AddComponent(new DeviceGroupTextAndTextBlockParameterNumericViewModel(
                DeviceModel.GetParameter<IFftRangeEndParameter>()));

            var peakThresh = AddSection(new DeviceGroupSectionViewModel(displayName: "Peak thresholds"));
            peakThresh.AddComponent(new DeviceGroupTextAndTextBlockParameterNumericViewModel(DeviceModel
                .GetParameter<IThresholdPeakDetectionOnParameter>()));
            peakThresh.AddComponent(new DeviceGroupTextAndTextBlockParameterNumericViewModel(DeviceModel
                .GetParameter<IThresholdPeakDetectionOffParameter>()));
        }
    }
}
