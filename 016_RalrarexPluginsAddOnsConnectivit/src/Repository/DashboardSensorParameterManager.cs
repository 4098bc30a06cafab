/*
 * Chooses which device parameters to write to or restore from a parameter file. The choice is
 * between the parameters shown as read-write tiles in the sensor's current dashboard and all
 * device parameters. Export and import both collect the dashboard's parameter ids through the
 * dashboard manager and compare them with the sensor's own parameters. Each then asks the user in
 * a blocking dialog, stores the chosen option index in the plugin configuration and returns the
 * chosen set, or null if the dialog is not confirmed. The dashboard set gets an extra
 * DeviceCompatibilityInformation entry, and import skips the dialog when its two filtered sets
 * already match.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrarex.Common.Configuration;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.Import;
using Ralrarex.Common.SensorPlugin.DeviceLayer;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Configuration;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.DataSources;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Interfaces;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Tiles;
using Ralrarex.Visuals.Dialogs;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SaveAndRestoreParameters.ParameterSection;
using Ralrarex.Visuals.UserControls.DeviceTable.Common.ViewModels;
using Caliburn.Micro;
using Nito.AsyncEx;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Repository
{
    public class DashboardSensorParameterManager : SensorParameterManagerBase
    {
        private readonly IDashboardManager _dashboardManager;
        private readonly IWindowManager _windowManager;
        private readonly IConfigurationService _configurationService;
        
        public DashboardSensorParameterManager(IDashboardManager dashboardManager, IWindowManager windowManager, IConfigurationService configurationService)
        {
            _dashboardManager = dashboardManager;
            _windowManager=windowManager;
            _configurationService = configurationService;
        }

        /// <summary>
        /// Reads the sensor's values for transfer to JSON and keeps those whose id is a dashboard
        /// parameter; a tile id the sensor does not report is dropped. AsyncContext.Run blocks
        /// until the dialog closes.
        /// </summary>
        public override Dictionary<string, object> ExportParameters(IIoLinkSensor sensor)
        {
            if (sensor == null)
                throw new ArgumentNullException(nameof(sensor));

            var parameters = new Dictionary<string, object>();

            var variableIds = GetDashboardParameters(sensor);
            var sensorParameters = GetParameterIdAndValueDict(
                sensor,
                DataHandlingPurpose.TransferToJson);
            
            variableIds.Apply(id =>
            {
                if (sensorParameters.TryGetValue(id, out var parameterValue))
                {
                    parameters.Add(id, parameterValue);
                }
            });

            // The all-parameters figure is one less than the entry count of sensorParameters. The
            // dashboard figure counts distinct tile ids, including any that had no value.
            var parameterSelection = CreateSaveParameterSelectionViewModel(
                variableIds.Count,
                sensorParameters.Count - 1);

            var pluginConfig = _configurationService.GetConfig<DashboardPluginConfiguration>();
            // Preselects the option index stored after the last confirmed export.
            parameterSelection.TrySelectItem(pluginConfig.LastSelectedParameterExportOptionIndex);
            
            var dialogVm = new DialogViewModel(
                "Save Parameters",
                parameterSelection);
            
            AsyncContext.Run(() => _windowManager.ShowSelfClosingDialogAsync(sensor, dialogVm));

            // Not confirming returns null and leaves the stored option index unchanged.
            if (dialogVm.Result != true) return null;
            
            pluginConfig.LastSelectedParameterExportOptionIndex = parameterSelection.SelectedItemIndex;
            _configurationService.SetConfig(pluginConfig);

            // Return all parameters if the user has selected that option; otherwise just return those which are displayed in the dashboard.
            return parameterSelection.SelectedItem.AllParameters 
                ? sensorParameters 
                : AddDeviceCompatibilityInfo(parameters, sensor);
        }


        /// <summary>
        /// Filters the incoming parameters twice: against the sensor's parameters read for transfer
        /// from JSON, and against the dashboard's read-write tile ids.
        /// </summary>
        public override Dictionary<string, object> ValidateImportParameters(IIoLinkSensor sensor, Dictionary<string, object> parameters)
        {
            if (sensor == null)
                throw new ArgumentNullException(nameof(sensor));
            
            var validDashboardParameters = new Dictionary<string, object>();
            var validSensorParameters = new Dictionary<string, object>();

            var dashboardVariableIds = GetDashboardParameters(sensor);
            var sensorParameters = GetParameterIdAndValueDict(
                sensor,
                DataHandlingPurpose.TransferFromJson);

            parameters.Apply(p =>
            {
                if (sensorParameters.ContainsKey(p.Key))
                    validSensorParameters.Add(p.Key, p.Value);
            });

            parameters.Apply(p =>
            {
                if (dashboardVariableIds.Contains(p.Key))
                    validDashboardParameters.Add(p.Key, p.Value);
            });
    
            // Added before the comparison below, which relies on it. Example: 3 sensor matches and
            // 2 dashboard matches plus this entry give equal counts of 3, so the dashboard set
            // returns without a dialog. Count > 1 needs at least one real dashboard parameter
            // beside this entry.
            AddDeviceCompatibilityInfo(validDashboardParameters, sensor);
            
            // Return if both parameter sets match and contain more than just the device compatibility information.
            if (validDashboardParameters.Count > 1 && validDashboardParameters.Count == validSensorParameters.Count)
                return validDashboardParameters;
            
            // Both counts drop one entry; a sensor count of 0 yields a view model without options
            // and a different message.
            var parameterSelection = CreateRestoreParameterSelectionViewModel(
                validDashboardParameters.Count - 1,
                validSensorParameters.Count - 1);

            var pluginConfig = _configurationService.GetConfig<DashboardPluginConfiguration>();
            parameterSelection.TrySelectItem(pluginConfig.LastSelectedParameterImportOptionIndex);

            var dialogVm = new DialogViewModel(
                "Restore Parameters",
                parameterSelection);
            
            AsyncContext.Run(() => _windowManager.ShowSelfClosingDialogAsync(sensor, dialogVm));

            // A missing selection is treated like cancelling.
            if (dialogVm.Result != true || parameterSelection.SelectedItem == null)
                return null;
            
            pluginConfig.LastSelectedParameterImportOptionIndex = parameterSelection.SelectedItemIndex;
            _configurationService.SetConfig(pluginConfig);

            // Return all parameters if the user has selected that option; otherwise just return those which are displayed in the dashboard.
            return parameterSelection.SelectedItem.AllParameters
                ? validSensorParameters
                : validDashboardParameters;
        }


        /// <summary>
        /// Collects ids from tiles whose content source is a parameter source holding a read-write
        /// parameter view model; the HashSet keeps a parameter shown on two tiles once. Calling
        /// GetRepositoryFor also makes this sensor's repository the manager's current one.
        /// </summary>
        private List<string> GetDashboardParameters(IIoLinkSensor sensor)
        {
            var variableIds = new HashSet<string>();
            _dashboardManager.GetRepositoryFor(sensor).CurrentDashboard.Tiles.OfType<ITileViewModel>().Apply(t =>
            {
                if (t.TileContentSource is IParameterContentSource { TableItem: IParameterViewModel { Access: Ralrarex.Common.Import.DataItem.Access.ReadWrite } parameterViewModel })
                {
                    variableIds.Add(parameterViewModel.UniqueId);
                }
            });

            return variableIds.ToList();
        }
        
        /// <summary>
        /// Adds to and returns the same dictionary. Dictionary.Add throws if the key is already
        /// present, and the cast throws InvalidCastException if the sensor does not implement
        /// IHaveCompatibilityId.
        /// </summary>
        private static Dictionary<string, object> AddDeviceCompatibilityInfo(Dictionary<string, object> parameters,
            IIoLinkSensor sensor)
        {
            parameters.Add(
                "DeviceCompatibilityInformation",
                new DeviceCompatibilityInformation(((IHaveCompatibilityId)sensor).CompatibilityId));
            return parameters;
        }
        
        /// <summary>
        /// Builds the export dialog content with a dashboard-only option and an all-parameters
        /// option. The dashboard option's third argument is true only when at least one dashboard
        /// parameter exists, while the all option always gets true.
        /// </summary>
        private static ParameterSelectionViewModel CreateSaveParameterSelectionViewModel(int dashboardParameterCount,
            int sensorParameterCount)
        {
            var parameterPlural = dashboardParameterCount == 1 ? "parameter" : "parameters";
            var msg =
                $"The current dashboard contains tiles for {dashboardParameterCount} of the {sensorParameterCount} changeable device parameters.\n" +
                "Please choose an option:";

            var dashboardDefaults = dashboardParameterCount > 0;

            var dashboardOption = new ParameterSelection(
                $"Save {dashboardParameterCount} {parameterPlural} configured in the dashboard",
                false,
                dashboardDefaults);

            var allOption = new ParameterSelection(
                $"Save all {sensorParameterCount} parameters",
                true,
                true);

            return new ParameterSelectionViewModel(msg, new[] { dashboardOption, allOption });
        }

        private static ParameterSelectionViewModel CreateRestoreParameterSelectionViewModel(int dashboardParameterCount,
            int sensorParameterCount)
        {
            // Wording follows the counts: 1 dashboard parameter out of 4 reads "Found 4 parameters
            // of which 1 is configured as a tile in the current dashboard."
            var verbDashboard = dashboardParameterCount == 1 ? "is" : "are";
            var paramDashboard = dashboardParameterCount == 1 ? "parameter" : "parameters";
            var viewDashboard = dashboardParameterCount == 1 ? "a tile" : "tiles";
            var paramSensor = sensorParameterCount == 1 ? "parameter" : "parameters";

            var msg =
                $"Found {sensorParameterCount} {paramSensor} of which {dashboardParameterCount} {verbDashboard} configured as {viewDashboard} in the current dashboard.\n" +
                "Please choose an option:";

            var dashboardDefaults = dashboardParameterCount > 0;

            var dashboardOption = new ParameterSelection(
                $"Restore {dashboardParameterCount} {paramDashboard} configured in the dashboard",
                false,
                dashboardDefaults);

            var allOption = new ParameterSelection(
                $"Restore all {sensorParameterCount} {paramSensor}",
                true,
                true);

            var parameterSelections = new List<ParameterSelection>
            {
                dashboardOption,
                allOption
            };

            // With nothing to restore, both options are removed and only this message remains.
            if (sensorParameterCount == 0)
            {
                msg = "No valid parameters found to restore.";
                parameterSelections.Clear();
            }
            
            return new ParameterSelectionViewModel(msg, parameterSelections);
        }
    }


    /// <summary>
    /// Pairs a device UId with the UId of the dashboard last used for it; DashboardConfigurationV1
    /// stores these in its Devices array.
    /// </summary>
    public class RepositoryDeviceSettingsData
    {
        public string DeviceUId;
        public string LastUsedDashboardUid;
    }
}
