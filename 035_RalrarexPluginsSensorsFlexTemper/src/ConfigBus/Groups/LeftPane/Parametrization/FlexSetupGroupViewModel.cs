/*
 * Builds the general settings group for a flex temperature device in monitoring and
 * parametrization documents. It shows a sensor class combo box, then RTD and thermocouple sections
 * whose controls appear only while the class parameter is in the matching state. In each section,
 * a "Load config" button appears when the type parameter is also in its user-defined state.
 * Pressing it opens a picker for .h files and asks for confirmation. The upload then runs in the
 * background through the device model's sensor type configuration service, and the outcome is
 * reported through the notification service.
 */
using Ralrarex.Common.Logging;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.Services.BackgroundTasks;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Linearisation;
using Ralrarex.Common.Notifications;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.Sensors.Flex.Temperature.ConfigBus.Docs;
using Ralrarex.Plugins.Sensors.Flex.Temperature.ConfigBus.Parameters;
using Ralrarex.Plugins.Sensors.Flex.Temperature.ConfigBus.Parameters.Interfaces;
using Ralrarex.Plugins.Sensors.Flex.Temperature.ConfigBus.Utils;
using Ralrarex.Visuals.Dialogs;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.Flex;
using Ralrarex.Visuals.SensorPlugin.VisibilityConditions;
using Caliburn.Micro;
using System;
using System.IO;
using System.Threading.Tasks;
using static Ralrarex.Visuals.SensorPlugin.VisibilityConditions.CombinedVisibilityCondition;

namespace Ralrarex.Plugins.Sensors.Flex.Temperature.ConfigBus.Groups.LeftPane.Parametrization
{
    public class FlexSetupGroupViewModel : DeviceGroupBaseViewModel<FlexTopConfigBusDeviceModel>, ICanUploadUserDefinedConfig
    {
        private readonly ILogger _logger = Logger<FlexSetupGroupViewModel>.Create();
        private readonly IFileSystemDialogFactory _fileSystemDialogFactory;
        private readonly INotificationService _notificationService;
        private readonly IWindowManager _windowManager;
        public FlexSetupGroupViewModel(IDeviceModelManager deviceModelManager, IFileSystemDialogFactory fileSystemDialogFactory, IWindowManager windowManager, INotificationService notificationService) : base(deviceModelManager)
        {
            _fileSystemDialogFactory = fileSystemDialogFactory;
            _windowManager = windowManager;
            _notificationService = notificationService;
        }

        /// <summary>
        /// Raised only when the configuration service returns a null or empty error message. It
        /// fires from inside the Task.Run delegate in LoadAndVerifyConfig, so handlers can run on a
        /// thread-pool thread.
        /// </summary>
        public event EventHandler? UserConfigUploaded;

        public override string DisplayName => GroupTitles.GeneralSettings;
        public override int SortingIndex => 1;

        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            // The item is ignored, so the association depends only on the document type.
            return doc is MonitoringDocViewModel || doc is ParametrizationDocViewModel;
        }

        protected override void InitializeDeviceGroupComponents()
        {
            // Every section's visibility is keyed to the sensor class parameter, so without it the
            // group gets no components at all.
            if (!DeviceModel.HasParameter<ISensorTypeClassParameter>())
                return;

            AddComponent(new DeviceGroupTextAndComboBoxViewModel(DeviceModel.GetParameter<ISensorTypeClassParameter>()));

            // Each section adds its own temperature unit combo box for the same unit parameter,
            // and each one is visible only under its own class state.
            AddRtdSection();
            AddTcSection();
        }

        private void AddRtdSection()
        {
            // This condition is shared by the RTD type combo, the load button and the RTD unit
            // combo box.
            var visCon = new StateVisibilityCondition(
                DeviceModel.GetParameter<ISensorTypeClassParameter>(),
                SensorTypeClassParameter.States.Rtd);

            if (DeviceModel.HasParameter<ISensorTypeRtdParameter>())
            {
                var rtd = DeviceModel.GetParameter<ISensorTypeRtdParameter>();

                AddComponent(new DeviceGroupTextAndComboBoxViewModel(DeviceModel.GetParameter<ISensorTypeRtdParameter>()))
                    .AddVisibilityCondition(visCon);

                var visConRtd = new StateVisibilityCondition(
                    rtd,
                    SensorTypeRtdParameter.States.UserDefined);

                var rtdButton = AddComponent(new DeviceGroupButtonViewModel("Load config",
                    () => LoadConfigFile(SensorConfigType.Rtd)));

                // Both conditions must hold. For example, class Tc with RTD type UserDefined keeps
                // this button hidden.
                var visibilityCondition = new CombinedVisibilityCondition(Operator.And, visCon, visConRtd);
                rtdButton.AddVisibilityCondition(visibilityCondition);
            }

            // The unit combo is added even when the device has no RTD type parameter, as long as
            // it has the unit parameter.
            AddTemperatureComboBox(visCon);
        }

        private void AddTcSection()
        {
            // This condition is shared by the thermocouple type combo, its load button and the
            // thermocouple unit combo box.
            var visCon = new StateVisibilityCondition(
                DeviceModel.GetParameter<ISensorTypeClassParameter>(),
                SensorTypeClassParameter.States.Tc);

            if (DeviceModel.HasParameter<ISensorTypeTcParameter>())
            {
                var tc = DeviceModel.GetParameter<ISensorTypeTcParameter>();

                AddComponent(new DeviceGroupTextAndComboBoxViewModel(tc))
                    .AddVisibilityCondition(visCon);

                var visibilityCondition1 = new StateVisibilityCondition(
                    tc,
                    SensorTypeTcParameter.States.UserDefined);

                var tcButton = AddComponent(new DeviceGroupButtonViewModel("Load config",
                    () => LoadConfigFile(SensorConfigType.Tc)));

                // The button shows only when the class is Tc and the thermocouple type is
                // UserDefined.
                var visCondition = new CombinedVisibilityCondition(Operator.And, visCon, visibilityCondition1);
                tcButton.AddVisibilityCondition(visCondition);
            }

            AddTemperatureComboBox(visCon);
        }

        private void AddTemperatureComboBox(StateVisibilityCondition visCon)
        {
            // When the unit parameter is missing, neither section gets a unit control.
            if (!DeviceModel.HasParameter<IFlexTemperatureUnitParameter>())
                return;

            AddComponent(new DeviceGroupTextAndComboBoxViewModel(DeviceModel.GetParameter<IFlexTemperatureUnitParameter>()))
                           .AddVisibilityCondition(visCon);
        }

        /// <summary>
        /// Returns a completed task on every path. The upload is handed to the notification service
        /// and is not awaited here, so the button's command finishes before the upload does.
        /// </summary>
        private Task LoadConfigFile(SensorConfigType type)
        {
            var fileSystemDialog = _fileSystemDialogFactory.CreateDialog();
            // If the file dialog is cancelled, the method returns without showing a dialog or a
            // notification.
            if (!fileSystemDialog.OpenSelectFile(false, "Sensor type files|*.h"))
            {
                return Task.CompletedTask;
            }

            try
            {
                var filePath = fileSystemDialog.Result;
                var fileInfo = new FileInfo(filePath);
                var fileName = fileInfo.Name;

                // .Result blocks the calling thread until the confirmation dialog closes. Only an
                // explicit true continues; false or null leaves the device untouched.
                var upload = ShowMessageDialog("Upload configuration", $"This will upload the configuration found in {fileName} and save your changes, do you wish to continue?").Result;
                if (upload is true)
                {
                    var uploadTask = LoadAndVerifyConfig(filePath, type);
                    // The upload task is already running when it is passed to Notify, which tracks
                    // it under the given title and progress.
                    _notificationService.Notify(uploadTask, new TaskOptions("Uploading configuration", $"Uploading configuration from {fileName}", new StringProgress()));
                }
            }
            catch (Exception ex)
            {
                // This catch covers only the synchronous steps. An exception thrown inside
                // LoadAndVerifyConfig is captured in the returned task because that method is
                // async, so it does not reach this block.
                _logger.Error(ex, "Error during loading config h file");
                _notificationService.NotifyError("Configuration import", $"Failed to load file from {fileSystemDialog.Result}",
                    new DisplayOptions(DisplayDuration.For5Seconds), null);
            }

            return Task.CompletedTask;
        }

        private async Task LoadAndVerifyConfig(string filePath, SensorConfigType type)
        {
            // The service calls run on a thread-pool thread rather than on the calling one.
            await Task.Run(async () =>
            {
            var fileInfo = new FileInfo(filePath);
                var fileName = fileInfo.Name;
                var service = DeviceModel.GetService<FlexTopSensorTypeConfigurationService>();

                string? errorMessage;
                // Rtd selects the RTD download, and any other SensorConfigType value falls through
                // to the thermocouple download.
                if (type == SensorConfigType.Rtd)
                {
                    errorMessage = await service.DownloadRtdConfiguration(filePath);
                }
                else
                {
                    errorMessage = await service.DownloadTcConfiguration(filePath);
                }

                // A null or empty message counts as success. Any other text is shown to the user
                // as the error.
                if (string.IsNullOrEmpty(errorMessage))
                {
                    _notificationService.NotifySuccess("Configuration import", $"Successfully imported configuration from {fileName}",
                        new DisplayOptions(DisplayDuration.For5Seconds));

                    UserConfigUploaded?.Invoke(this, EventArgs.Empty);
                }
                else
                {
                    _notificationService.NotifyError("Configuration import",
                        errorMessage,
                        new DisplayOptions(DisplayDuration.For5Seconds));
                }
            });
        }

        private Task<bool?> ShowMessageDialog(string header, string message)
        {
            var dialogModel = new DialogViewModel(header, message);
            // The nullable result comes straight from the window manager, and LoadConfigFile
            // treats only true as consent.
            return _windowManager.ShowSelfClosingDialogAsync(this, dialogModel);
        }
    }
}
