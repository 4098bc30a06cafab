/*
 * Builds the predefined profiles group for signal processing documents as a flat list without
 * sections. The list starts with an optional read-only display of the active profile, followed by
 * one button per profile command the device model reports. Every candidate is checked with
 * HasParameter or HasCommand before it is fetched. A device exposing none of them therefore gets
 * an empty group, and one exposing a subset gets only those buttons, in the fixed order written
 * here. To add a profile, insert another check-and-add pair where its button should appear.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Misc;
using Ralrarex.Plugins.Sensors.RR30.Docs.Bases;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;

namespace Ralrarex.Plugins.Sensors.RR30.Groups.LeftPane.SignalProcessing
{
    public class PredefinedProfilesGroupViewModel : DeviceGroupBaseViewModel<RR30DeviceModelBase>
    {
        public PredefinedProfilesGroupViewModel(IDeviceModelManager deviceModelManager)
            : base(deviceModelManager)
        {
        }

        public override string DisplayName
        {
            get { return GroupTitles.PredefinedProfiles; }
        }

        public override int SortingIndex
        {
            // 1 here versus 0 for SignalProcessingGroupViewModel, which matches the same document
            // type.
            get { return 1; }
        }

        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            return doc is SignalProcessingDocViewModelBase;
        }

        protected override void InitializeDeviceGroupComponents()
        {
            // The active profile appears as a text block tied to the parameter's state, so it can
            // be viewed but not edited here.
            if (DeviceModel.HasParameter<IActiveProfileParameter>())
            {
                AddComponent(new DeviceGroupTextAndTextBlockParameterStateViewModel(DeviceModel.GetParameter<IActiveProfileParameter>()));
            }

            // Profile buttons are built from the command alone with no label string, unlike the
            // labelled buttons in the Overall group.
            if (DeviceModel.HasCommand<IStandardASPCommand>())
            {
                AddComponent(new DeviceGroupButtonViewModel(DeviceModel.GetCommand<IStandardASPCommand>()));
            }

            if (DeviceModel.HasCommand<IAmplitudeReflectorASPCommand>())
            {
                AddComponent(new DeviceGroupButtonViewModel(DeviceModel.GetCommand<IAmplitudeReflectorASPCommand>()));
            }

            if (DeviceModel.HasCommand<ILookThroughASPCommand>())
            {
                AddComponent(new DeviceGroupButtonViewModel(DeviceModel.GetCommand<ILookThroughASPCommand>()));
            }

            if (DeviceModel.HasCommand<IMultiReflectorASPCommand>())
            {
                AddComponent(new DeviceGroupButtonViewModel(DeviceModel.GetCommand<IMultiReflectorASPCommand>()));
            }

            // The fluid fill-level profiles are added slow before fast, followed by the solid
            // variant.
            if (DeviceModel.HasCommand<IFillLevelFluidSlowASPCommand>())
            {
                AddComponent(new DeviceGroupButtonViewModel(DeviceModel.GetCommand<IFillLevelFluidSlowASPCommand>()));
            }

            if (DeviceModel.HasCommand<IFillLevelFluidFastASPCommand>())
            {
                AddComponent(new DeviceGroupButtonViewModel(DeviceModel.GetCommand<IFillLevelFluidFastASPCommand>()));
            }

            if (DeviceModel.HasCommand<IFillLevelSolidASPCommand>())
            {
                AddComponent(new DeviceGroupButtonViewModel(DeviceModel.GetCommand<IFillLevelSolidASPCommand>()));
            }

            // Fast detection sits between the fill-level and tracking profiles.
            if (DeviceModel.HasCommand<IFastDetectionASPCommand>())
            {
                AddComponent(new DeviceGroupButtonViewModel(DeviceModel.GetCommand<IFastDetectionASPCommand>()));
            }

            // The tracking profiles follow in slow, standard, fast order, ending the list.
            if (DeviceModel.HasCommand<ITrackingSlowASPCommand>())
            {
                AddComponent(new DeviceGroupButtonViewModel(DeviceModel.GetCommand<ITrackingSlowASPCommand>()));
            }

            if (DeviceModel.HasCommand<ITrackingStandardASPCommand>())
            {
                AddComponent(new DeviceGroupButtonViewModel(DeviceModel.GetCommand<ITrackingStandardASPCommand>()));
            }

            if (DeviceModel.HasCommand<ITrackingFastASPCommand>())
            {
                AddComponent(new DeviceGroupButtonViewModel(DeviceModel.GetCommand<ITrackingFastASPCommand>()));
            }
        }
    }
}
