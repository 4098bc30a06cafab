/*
 * Collects writable parameter values from the menus in a tab bar and exports them as a parameter
 * configuration file. Save and Export both rebuild the dictionary and then hand it to the
 * configuration service; Export also returns a FileInfo for the path. Building walks each tab
 * whose item is a composite menu, recursing into submenus and turning each parameter that is not
 * read-only into a value through ParameterExportValueHandler, keyed by variable ID. A
 * compatibility entry built from the device information string is added last.
 */
using Ralrarex.Common.Configuration;
using Ralrarex.Common.Devices.DeviceMenu;
using Ralrarex.Common.Import.DataItem;
using Ralrarex.Common.MetaData;
using Ralrarex.Common.SensorPlugin.DeviceLayer;
using Ralrarex.Common.SensorPlugin.PersistentStorage;
using Ralrarex.Common.Utils;
using Ralrarex.Visuals.UserControls.DeviceTable.Common.Editors;
using Ralrarex.Visuals.UserControls.DeviceTable.Common.ViewModels;
using Ralrarex.Visuals.UserControls.ViewModels;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Ralrarex.Plugins.AddOns.IoddExplorer
{
    public class ParameterExportHelper : IParameterExportHelper
    {
        private readonly IConfigurationService _configurationService;
        private readonly TabBarViewModel _tabBarViewModel;
        private readonly ParameterExportValueHandler _valueHandler;
        /// <summary>
        /// Shared between building and exporting, so BuildParameterDictionary must run before
        /// ExportDictionary on every call.
        /// </summary>
        private Dictionary<string, object> _exportDictionary;

        public ParameterExportHelper(IConfigurationService configurationService, TabBarViewModel tabBarViewModel)
        {
            _tabBarViewModel = tabBarViewModel;
            _configurationService = configurationService;
            _valueHandler = new ParameterExportValueHandler();
        }

        public void Save(string deviceInformation, string filePath)
        {
            BuildParameterDictionary(deviceInformation);
            ExportDictionary(filePath);
        }

        /// <summary>
        /// Same steps as Save with the argument order swapped; the FileInfo is created only after
        /// the export has run.
        /// </summary>
        public FileInfo Export(string filePath, string deviceInformation)
        {
            BuildParameterDictionary(deviceInformation);
            ExportDictionary(filePath);

            return new FileInfo(filePath);
        }

        private void BuildParameterDictionary(string deviceInformation)
        {
            List<ICompositeItemViewModel> ioddMenus = GetIoddMenus(_tabBarViewModel);
            // A new dictionary per call keeps values from an earlier export out of the next file.
            _exportDictionary = new Dictionary<string, object>();

            foreach (ICompositeItemViewModel ioddMenu in ioddMenus)
            {
                if (ioddMenu is null) continue;
                GetWritableParameterVmRecursively(ioddMenu);
            }

            // Added after all parameters; Dictionary.Add throws if some parameter's variable ID is
            // already "DeviceCompatibilityInformation".
            _exportDictionary.Add("DeviceCompatibilityInformation", new DeviceCompatibilityInformation(deviceInformation));
        }

        private void ExportDictionary(string filePath)
        {
            var paramConfiguration = new ParameterConfiguration();
            // All collected values go into a single ParameterSetup, which the configuration
            // service writes to filePath.
            paramConfiguration.Setups.Add(new ParameterSetup(4, _exportDictionary));
            _configurationService.Export(paramConfiguration, filePath, false);
        }

        /// <summary>
        /// Depth-first walk: a composite child is fully processed before its later siblings, and
        /// only leaf ParameterViewModels that are not read-only produce entries.
        /// </summary>
        private void GetWritableParameterVmRecursively(ICompositeItemViewModel ioddMenu)
        {
            if (ioddMenu?.Children == null)
            {
                return;
            }

            if (ioddMenu.Children.Count <= 0)
            {
                return;
            }

            foreach (IItemViewModel itemVm in ioddMenu.Children)
            {
                // Composites contribute only through their children and are never stored
                // themselves.
                if (itemVm is ICompositeItemViewModel compositeVm)
                {
                    GetWritableParameterVmRecursively(compositeVm);
                    continue;
                }

                if (itemVm is not ParameterViewModel paramVm)
                {
                    continue;
                }

                if (paramVm.Access == Access.ReadOnly)
                {
                    continue;
                }

                ScalingHandler scalingHandler = null;

                // Scaling metadata, when present, supplies gradient and offset so the value
                // handler can apply ScaleFromDisplay to numeric values.
                Scaling scaling = paramVm.GetMetaDataValue<ScalingMetaData, Scaling>();
                if (scaling != null)
                {
                    scalingHandler = new ScalingHandler(scaling.Gradient, scaling.Offset);
                }

                var paramValue = _valueHandler.GetValue(paramVm, scalingHandler);

                // A null value for a new ID stores nothing, so a later occurrence can still add
                // it. E.g. an ID seen in two menus: the second copy replaces the first only when
                // its editor state is LocallyChanged, and then even a null value is written.
                if (!_exportDictionary.ContainsKey(paramVm.Variable.Id))
                {
                    if (paramValue != null)
                    {
                        _exportDictionary.Add(paramVm.Variable.Id, paramValue);
                    }
                }
                else
                {
                    // only overwrite if has been "visible"
                    if (paramVm.ValueEditor.State == ItemState.LocallyChanged)
                    {
                        _exportDictionary[paramVm.Variable.Id] = paramValue;
                    }
                }
            }
        }

        /// <summary>
        /// Null tabs and tabs whose item is not composite are skipped; with none left the export
        /// holds only the compatibility entry.
        /// </summary>
        private List<ICompositeItemViewModel> GetIoddMenus(TabBarViewModel tabBarViewModel)
        {
            var ioddMenus = new List<ICompositeItemViewModel>();

            foreach (TabViewModel tab in tabBarViewModel.Tabs)
            {
                if (tab?.TabItem is ICompositeItemViewModel ioddMenu)
                {
                    ioddMenus.Add(ioddMenu);
                }
            }

            return ioddMenus;
        }

    }
}
