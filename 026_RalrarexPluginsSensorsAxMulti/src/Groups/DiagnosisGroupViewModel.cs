/*
 * Builds the diagnosis settings group shown with the diagnosis document. It adds an error
 * activation section of toggle switches, each bound to one error-limit parameter of the device
 * model. Some parameters are always expected, while others appear only when the model reports
 * having them. When the model has a device reset command, it also adds a reset section holding all
 * such commands and registers that section with the help-tip service.
 */
using Ralrarex.Common.Devices;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.DetailedDeviceStatus.ErrorActivation;
using Ralrarex.Plugins.Sensors.AxMulti.Docs;
using Ralrarex.Visuals.HelpTip.Service;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SaveAndRestoreParameters;
using Caliburn.Micro;
namespace Ralrarex.Plugins.Sensors.AxMulti.Groups;
    public class DiagnosisGroupViewModel : DeviceGroupBaseViewModel<AxMultiDeviceModelBase> {
        /// <summary>
        /// Only used to register the reset section for help tips.
        /// </summary>
        private readonly IHelpTipServiceAllocator _helpTipServiceAllocator;
        /// <summary>
        /// Passed on to the reset section.
        /// </summary>
        private readonly IWindowManager _windowManager;

        public DiagnosisGroupViewModel(IDeviceModelManager deviceModelManager, IWindowManager windowManager, IHelpTipServiceAllocator helpTipServiceAllocator) : base(
            deviceModelManager) {
            #region constructor body
            _windowManager = windowManager;
            _helpTipServiceAllocator = helpTipServiceAllocator;
            #endregion
        }

        public override string DisplayName => GroupTitles.Diagnosis;
        public override int SortingIndex => 0;

        public override bool IsGroupAssociatedWith(IItemModelContainer? item, IDocViewModel? doc) {
            #region .IsGroupAssociatedWith() implementation
            // The item is ignored; association depends only on the document being the diagnosis
            // document.
            return doc is DiagnosisDocViewModel;
            #endregion
        }

        protected override void InitializeDeviceGroupComponents() {
            #region .InitializeDeviceGroupComponents() implementation
            // Every toggle below goes into this one section.
            DeviceGroupSectionViewModel errorActivationSection =
                AddSection(new DeviceGroupSectionViewModel("Error activation/deactivation"));

            #region Add BooleanParameters

            // Unguarded GetParameter calls assume the parameter exists on every model this group
            // serves; the toggles are added in call order.
            errorActivationSection.AddComponent(new DeviceGroupTextAndToggleSwitchViewModel(DeviceModel
                .GetParameter<ILowerLimitUnderRunParameter>()));

            errorActivationSection.AddComponent(new DeviceGroupTextAndToggleSwitchViewModel(DeviceModel
                .GetParameter<IUpperLimitOverRunParameter>()));

            errorActivationSection.AddComponent(new DeviceGroupTextAndToggleSwitchViewModel(DeviceModel
                .GetParameter<ITemperatureOverRunParameter>()));

            errorActivationSection.AddComponent(new DeviceGroupTextAndToggleSwitchViewModel(DeviceModel
                .GetParameter<IPrimarySupplyVoltageUnderRunParameter>()));

            errorActivationSection.AddComponent(new DeviceGroupTextAndToggleSwitchViewModel(DeviceModel
                .GetParameter<IPrimarySupplyVoltageOverRunParameter>()));

            // The next four toggles depend on the model and are skipped when it lacks the
            // parameter, so the section can hold seven to eleven toggles.
            if (DeviceModel.HasParameter<IChannelErrorVoltageOverSetPointParameter>()) {
                errorActivationSection.AddComponent(new DeviceGroupTextAndToggleSwitchViewModel(DeviceModel
                    .GetParameter<IChannelErrorVoltageOverSetPointParameter>()));
            }

            if (DeviceModel.HasParameter<IChannelErrorVoltageUnderSetPointParameter>()) {
                errorActivationSection.AddComponent(new DeviceGroupTextAndToggleSwitchViewModel(DeviceModel
                    .GetParameter<IChannelErrorVoltageUnderSetPointParameter>()));
            }

            if (DeviceModel.HasParameter<ISensorWireBreakParameter>()) {
                errorActivationSection.AddComponent(new DeviceGroupTextAndToggleSwitchViewModel(DeviceModel
                    .GetParameter<ISensorWireBreakParameter>()));
            }

            if (DeviceModel.HasParameter<ISensorSupplyCurrentOverRunParameter>()) {
                errorActivationSection.AddComponent(new DeviceGroupTextAndToggleSwitchViewModel(DeviceModel
                    .GetParameter<ISensorSupplyCurrentOverRunParameter>()));
            }

            // The two nominal-range toggles are again unguarded and always follow any optional
            // ones.
            errorActivationSection.AddComponent(new DeviceGroupTextAndToggleSwitchViewModel(DeviceModel
                .GetParameter<INominalRangeUnderRunParameter>()));

            errorActivationSection.AddComponent(new DeviceGroupTextAndToggleSwitchViewModel(DeviceModel
                .GetParameter<INominalRangeOverRunParameter>()));

            #endregion

            // Without a reset command the reset section is left out entirely.
            if (DeviceModel.HasCommand<Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Reset.
                    IDeviceResetCommand>()) {
                BasicResetCommandsSectionViewModel basicResetCommandsSectionViewModel = AddSection(
                    new BasicResetCommandsSectionViewModel(_windowManager,
                        new DeviceResetResetSectionConfiguration(),
                        DeviceModel.GetAllCommandsOfType<Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.
                            Implementations.Reset.IDeviceResetCommand>()));
                // The section is registered only after it has been added.
                _helpTipServiceAllocator.AssignService(basicResetCommandsSectionViewModel);
            }

            #endregion
        }
    }
