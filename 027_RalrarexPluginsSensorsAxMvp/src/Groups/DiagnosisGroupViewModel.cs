/*
 * Builds the diagnosis settings group for the device and ties it to DiagnosisDocViewModel.
 * Initialization creates an error activation section with one toggle switch per diagnostic
 * parameter, each using the same Active and Disabled states. The sensor supply short circuit
 * toggle is added only when the device model has that parameter. A second section offers the
 * device's basic reset commands, built with the window manager and reset configuration from the
 * constructor, and is then passed to the help tip allocator.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Reset;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.DetailedDeviceStatus;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals;
using Ralrarex.Plugins.Sensors.AxMvp.Docs;
using Ralrarex.Plugins.Sensors.AxMvp.Parameters;
using Ralrarex.Plugins.Sensors.AxMvp.Parameters.Diagnosis;
using static Ralrarex.Plugins.Sensors.AxMvp.Parameters.DiagnosisStates;
using Ralrarex.Visuals.HelpTip.Service;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SaveAndRestoreParameters;
using Caliburn.Micro;

namespace Ralrarex.Plugins.Sensors.AxMvp.Groups
{
    public class DiagnosisGroupViewModel : DeviceGroupBaseViewModel<AxMvpDeviceModelBase>
    {
        /// <summary>
        /// These injected services are kept until InitializeDeviceGroupComponents, which is where
        /// all three are used.
        /// </summary>
        private readonly IHelpTipServiceAllocator _helpTipServiceAllocator;
        private readonly IResetSectionConfiguration _resetSectionConfiguration;
        private readonly IWindowManager _windowManager;

        /// <summary>
        /// Only deviceModelManager goes to the base; the other three arguments are stored in fields
        /// for later initialization.
        /// </summary>
        public DiagnosisGroupViewModel(
            IWindowManager windowManager,
            IDeviceModelManager deviceModelManager, 
            IHelpTipServiceAllocator helpTipServiceAllocator,
            IResetSectionConfiguration resetSectionConfiguration) 
            : base(deviceModelManager)
        {
            _windowManager = windowManager;
            _helpTipServiceAllocator = helpTipServiceAllocator;
            _resetSectionConfiguration = resetSectionConfiguration;
        }

        public override string DisplayName => GroupTitles.Diagnosis;

        /// <summary>
        /// Index 0 is shared with GeneralSettingsGroupViewModel, but the two groups attach to
        /// different doc types.
        /// </summary>
        public override int SortingIndex => 0;

        /// <summary>
        /// The item argument is ignored, so association depends only on the doc being a
        /// DiagnosisDocViewModel, whatever container is selected.
        /// </summary>
        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            return doc is DiagnosisDocViewModel;
        }

        protected override void InitializeDeviceGroupComponents()
        {
            // The section heading is a literal string, while the group's display name comes from
            // GroupTitles.
            var section = AddSection<DeviceGroupSectionViewModel>(new DeviceGroupSectionViewModel("Error activation/deactivation"));

            // Each toggle pairs a parameter with States.Active and States.Disabled from the static
            // DiagnosisStates import. Toggles are added in this order, starting with event code
            // transmission.
            section.AddComponent<DeviceGroupTextAndToggleSwitchViewModel>(new DeviceGroupTextAndToggleSwitchViewModel(
                    DeviceModel.GetParameter<IIoLinkEventCodeTransmissionParameter>(),
                    States.Active, States.Disabled));

            section.AddComponent<DeviceGroupTextAndToggleSwitchViewModel>(new DeviceGroupTextAndToggleSwitchViewModel(
                    DeviceModel.GetParameter<ILowVoltageParameter>(),
                    States.Active, States.Disabled));

            section.AddComponent<DeviceGroupTextAndToggleSwitchViewModel>(new DeviceGroupTextAndToggleSwitchViewModel(
                    DeviceModel.GetParameter<IOverVoltageParameter>(),
                    States.Active, States.Disabled));

            section.AddComponent<DeviceGroupTextAndToggleSwitchViewModel>(new DeviceGroupTextAndToggleSwitchViewModel(
                    DeviceModel.GetParameter<ILedStatusParameter>(),
                    States.Active, States.Disabled));

            section.AddComponent<DeviceGroupTextAndToggleSwitchViewModel>(new DeviceGroupTextAndToggleSwitchViewModel(
                    DeviceModel.GetParameter<ILowTemperatureParameter>(),
                    States.Active, States.Disabled));

            section.AddComponent<DeviceGroupTextAndToggleSwitchViewModel>(new DeviceGroupTextAndToggleSwitchViewModel(
                    DeviceModel.GetParameter<IOverTemperatureParameter>(),
                    States.Active, States.Disabled));

            section.AddComponent<DeviceGroupTextAndToggleSwitchViewModel>(new DeviceGroupTextAndToggleSwitchViewModel(
                    DeviceModel.GetParameter<ITempLedStatusParameter>(),
                    States.Active, States.Disabled));

            section.AddComponent<DeviceGroupTextAndToggleSwitchViewModel>(new DeviceGroupTextAndToggleSwitchViewModel(
                    DeviceModel.GetParameter<ILowerWarningThreshold>(),
                    States.Active, States.Disabled));

            section.AddComponent<DeviceGroupTextAndToggleSwitchViewModel>(new DeviceGroupTextAndToggleSwitchViewModel(
                    DeviceModel.GetParameter<IUpperWarningThreshold>(),
                    States.Active, States.Disabled));

            section.AddComponent<DeviceGroupTextAndToggleSwitchViewModel>(new DeviceGroupTextAndToggleSwitchViewModel(
                    DeviceModel.GetParameter<ISensorWireBreakParameter>(),
                    States.Active, States.Disabled));

            section.AddComponent<DeviceGroupTextAndToggleSwitchViewModel>(new DeviceGroupTextAndToggleSwitchViewModel(
                    DeviceModel.GetParameter<INominalMeasuringRangeUnderflowParameter>(),
                    States.Active, States.Disabled));

            section.AddComponent<DeviceGroupTextAndToggleSwitchViewModel>(new DeviceGroupTextAndToggleSwitchViewModel(
                    DeviceModel.GetParameter<INominalMeasuringRangeOverflowParameter>(),
                    States.Active, States.Disabled));

            // Only this toggle is guarded by HasParameter; the twelve toggles above call
            // GetParameter without a check. As a result, only device models that expose
            // ISensorSupplyShortCircuitParameter get a thirteenth switch.
            if (DeviceModel.HasParameter<ISensorSupplyShortCircuitParameter>())
            {
                section.AddComponent<DeviceGroupTextAndToggleSwitchViewModel>(new DeviceGroupTextAndToggleSwitchViewModel(
                        DeviceModel.GetParameter<ISensorSupplyShortCircuitParameter>(),
                        States.Active, States.Disabled));
            }

            // The reset section receives every IBasicResetCommand the model returns, together with
            // the window manager and reset configuration. It is added as a separate section after
            // the error toggles.
            var basicResetVM = AddSection<BasicResetCommandsSectionViewModel>(
                new BasicResetCommandsSectionViewModel(
                    _windowManager,
                    _resetSectionConfiguration,
                    DeviceModel.GetAllCommandsOfType<IBasicResetCommand>()));
            // The help tip service is assigned to the instance returned by AddSection, after that
            // section has been created and added.
            _helpTipServiceAllocator.AssignService(basicResetVM);
        }
    }
}
