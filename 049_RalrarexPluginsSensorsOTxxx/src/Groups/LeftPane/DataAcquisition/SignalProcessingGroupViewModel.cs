/*
 * Builds the "Signal processing" group for data-acquisition documents from whatever the current
 * device model exposes. Three independent blocks run in order: general settings, a pre-defined
 * profiles section with one button per available profile command, and an expert section with text
 * boxes for perturbation time, perturbation distance and smoothing factor. Each block is guarded
 * by a Has… helper, so a section header is created only when at least one of its items exists.
 * Each item is then checked again on its own.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Mode;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Time;
using Ralrarex.Plugins.Sensors.OTxxx.Commands;
using Ralrarex.Plugins.Sensors.OTxxx.Docs.Bases;
using Ralrarex.Plugins.Sensors.OTxxx.Help;
using Ralrarex.Plugins.Sensors.OTxxx.Parameter;
using Ralrarex.Visuals.HelpTip.Service;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Misc;
using PerturbationTimeParameter = Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Time.PerturbationTimeParameter;

namespace Ralrarex.Plugins.Sensors.OTxxx.Groups.LeftPane.DataAcquisition
{
    public class SignalProcessingGroupViewModel : DeviceGroupBaseViewModel<OTxxxDeviceModelBase>
    {
        private readonly IHelpTipServiceAllocator _helpTipServiceAllocator;

        public SignalProcessingGroupViewModel(IDeviceModelManager deviceModelManager, IHelpTipServiceAllocator helpTipServiceAllocator) :
            base(deviceModelManager)
        {
            _helpTipServiceAllocator = helpTipServiceAllocator;
        }

        public override string DisplayName => GroupTitles.SignalProcessing;

        public override int SortingIndex => 1;

        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            return doc is DataAcquisitionDocViewModelBase;
        }

        protected override void InitializeDeviceGroupComponents()
        {
            if (HasGeneralSettings())
            {
                // The sensitivity control is added to the group itself, not to a section, and it
                // is added before the measurement-mode section.
                if (DeviceModel.HasParameter<SensitivityLevelParameter>())
                {
                    AddComponent(new DeviceGroupTextAndComboBoxViewModel(DeviceModel.GetParameter<SensitivityLevelParameter>()));
                }

                if (DeviceModel.HasParameter<MeasurementModeParameter>())
                {
                    var section = AddSection(new DeviceGroupSectionViewModel("Measurement mode"));
                    section.AddComponent(new DeviceGroupRadioButtonsViewModel(DeviceModel.GetParameter<MeasurementModeParameter>()));
                }
            }

            if (HasPreDefinedProfiles())
            {
                var section = AddSection(new DeviceGroupSectionViewModel("Pre-defined profiles"));
                // The help tip is attached to the whole section rather than to the individual
                // profile buttons.
                _helpTipServiceAllocator.Assign(section, HelpIds.PredefinedProfileSettings);
                // Only commands the device has get a button; for example, a device exposing just
                // FastProfileCommand gets this section with a single button.
                if (DeviceModel.HasCommand<StandardProfileCommand>())
                {
                    section.AddComponent(new DeviceGroupButtonViewModel(DeviceModel.GetCommand<StandardProfileCommand>()));
                }
                if (DeviceModel.HasCommand<FastProfileCommand>())
                {
                    section.AddComponent(new DeviceGroupButtonViewModel(DeviceModel.GetCommand<FastProfileCommand>()));
                }
                if (DeviceModel.HasCommand<LongRangeProfileCommand>())
                {
                    section.AddComponent(new DeviceGroupButtonViewModel(DeviceModel.GetCommand<LongRangeProfileCommand>()));
                }
            }

            if (HasExpertSettings())
            {
                // Unlike the other sections, this one is built first and then added; the return
                // value of AddSection is ignored and the same instance is filled below.
                var expertSection = new DeviceGroupSectionViewModel("Custom settings (expert)");
                AddSection(expertSection);

                if (DeviceModel.HasParameter<PerturbationTimeParameter>())
                {
                    expertSection.AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<PerturbationTimeParameter>()));
                }

                if (DeviceModel.HasParameter<PerturbationDistanceParameter>())
                {
                    expertSection.AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<PerturbationDistanceParameter>()));
                }

                if (DeviceModel.HasParameter<SmoothingFactorParameter>())
                {
                    expertSection.AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<SmoothingFactorParameter>()));
                }
            }
        }

        /// <summary>
        /// True when either general-settings item exists, matching the two checks inside the first
        /// block.
        /// </summary>
        private bool HasGeneralSettings()
        {
            return DeviceModel.HasParameter<MeasurementModeParameter>() || DeviceModel.HasParameter<SensitivityLevelParameter>();
        }

        /// <summary>
        /// This must name the same three parameters as the expert block, or an empty section could
        /// be shown or an item skipped.
        /// </summary>
        private bool HasExpertSettings()
        {
            return DeviceModel.HasParameter<PerturbationTimeParameter>() || DeviceModel.HasParameter<PerturbationDistanceParameter>() || DeviceModel.HasParameter<SmoothingFactorParameter>();
        }

        private bool HasPreDefinedProfiles()
        {
            return DeviceModel.HasCommand<StandardProfileCommand>() || DeviceModel.HasCommand<FastProfileCommand>() || DeviceModel.HasCommand<LongRangeProfileCommand>();
        }
    }
}
