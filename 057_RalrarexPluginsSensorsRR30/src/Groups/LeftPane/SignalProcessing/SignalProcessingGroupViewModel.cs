/*
 * Builds the main signal processing group for signal processing documents in two sections. The
 * untitled first section holds distance range, filter times, sensitivity and peak selection. The
 * "Expert" section holds measurement mode and, for devices with extended signal processing,
 * tracking and timing rows. Optional rows depend on three device additions and one HasParameter
 * check; all other parameters are fetched unconditionally. Rows appear in the order they are
 * added, so moving a line changes the layout.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Distance;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Mode;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Peak;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Time;
using Ralrarex.Plugins.Sensors.RR30.Additions;
using Ralrarex.Plugins.Sensors.RR30.Docs.Bases;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;

namespace Ralrarex.Plugins.Sensors.RR30.Groups.LeftPane.SignalProcessing
{
    public class SignalProcessingGroupViewModel : DeviceGroupBaseViewModel<RR30DeviceModelBase>
    {
        public SignalProcessingGroupViewModel(IDeviceModelManager deviceModelManager)
            : base(deviceModelManager)
        {
        }

        public override string DisplayName
        {
            get { return GroupTitles.SignalProcessing; }
        }

        public override int SortingIndex
        {
            // 0 here versus 1 for the predefined profiles group, which matches the same document
            // type.
            get { return 0; }
        }

        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            return doc is SignalProcessingDocViewModelBase;
        }

        protected override void InitializeDeviceGroupComponents()
        {
            // An empty section carries no heading, so these rows sit directly under the group
            // title.
            var emptySection = AddSection(new DeviceGroupEmptySectionViewModel());

            // Minimum distance, maximum distance and output filter time are fetched without any
            // presence check.
            emptySection.AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<IMinDistanceParameter>()));

            emptySection.AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<IMaxDistanceParameter>()));

            emptySection.AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<IOutputFilterTimeParameter>()));

            // The second channel's filter time is placed directly after the first channel's, and
            // only when OutputFilterChannel2Addition is present.
            if (DeviceModel.HasAddition<OutputFilterChannel2Addition>())
            {
                emptySection.AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<IOutput2FilterTimeParameter>()));
            }

            // Perturbation time and distance deviation share one addition check, so they are shown
            // together or not at all.
            if (DeviceModel.HasAddition<DisruptionFilterAddition>())
            {
                emptySection.AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<IPerturbationTimeParameter>()));

                emptySection.AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<IDistanceDeviationParameter>()));
            }

            // Sensitivity and peak selection use combo box rows rather than text boxes;
            // sensitivity is fetched unconditionally.
            emptySection.AddComponent(new DeviceGroupTextAndComboBoxViewModel(DeviceModel.GetParameter<ISensitivityLevelParameter>()));

            // Peak selection is gated on the parameter itself, not on a device addition.
            if (DeviceModel.HasParameter<IPeakSelectionParameter>())
            {
                emptySection.AddComponent(new DeviceGroupTextAndComboBoxViewModel(DeviceModel.GetParameter<IPeakSelectionParameter>()));
            }

            // The Expert section is always created, and measurement mode is always its first row.
            var expertSection = AddSection(new DeviceGroupSectionViewModel("Expert"));

            expertSection.AddComponent(new DeviceGroupTextAndComboBoxViewModel(DeviceModel.GetParameter<IMeasurementModeParameter>()));

            // All three remaining expert rows depend on ExtendedSignalProcessingAddition; without
            // it, the section holds only measurement mode.
            if (DeviceModel.HasAddition<ExtendedSignalProcessingAddition>())
            {
                expertSection.AddComponent(new DeviceGroupTextAndComboBoxViewModel(DeviceModel.GetParameter<IObjectTrackingModeParameter>()));

                expertSection.AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<IPeakFilterTimeParameter>()));

                expertSection.AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<IHoldTimeParameter>()));
            }
        }
    }
}
