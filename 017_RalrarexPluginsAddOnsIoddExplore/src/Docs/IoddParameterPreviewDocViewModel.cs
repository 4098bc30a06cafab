/*
 * Previews a parameter file on an IODD menu tree. Attach subscribes to a configuration source and
 * records the tabbed view's current MenuSet as the default. Each change event can restore that
 * MenuSet, then walks every composite menu depth-first and writes the first setup's settings into
 * each parameter's value editor, matched by variable id. Parameters absent from the settings fall
 * back to their default value. Per-parameter failures are collected by name and reported together
 * in one warning, otherwise an optional success notification is shown. Numeric values pass through
 * scaling metadata before reaching the editor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrarex.Common.Devices.DeviceMenu;
using Ralrarex.Common.Devices.IoLink.DeviceMenu;
using Ralrarex.Common.Devices.IoLink.Variables;
using Ralrarex.Common.Import.DataItem;
using Ralrarex.Common.Import.IoLink;
using Ralrarex.Common.Import.IoLink.DataItem;
using Ralrarex.Common.Import.IoLink.Definitions;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.Logging;
using Ralrarex.Common.MetaData;
using Ralrarex.Common.Notifications;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.PersistentStorage;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.AddOns.IoddExplorer.Events;
using Ralrarex.Plugins.AddOns.IoddExplorer.Pages;
using Ralrarex.Visuals.UserControls;
using Ralrarex.Visuals.UserControls.DeviceTable;
using Ralrarex.Visuals.UserControls.DeviceTable.Common;
using Ralrarex.Visuals.UserControls.DeviceTable.Common.Editors;
using Ralrarex.Visuals.UserControls.DeviceTable.Common.Editors.DisplayFormat;
using Ralrarex.Visuals.UserControls.DeviceTable.Common.ViewModels;
using Ralrarex.Visuals.UserControls.DeviceTable.IoLink;
using Ralrarex.Visuals.Utils;
using Caliburn.Micro;

namespace Ralrarex.Plugins.AddOns.IoddExplorer.Docs
{
    public class IoddParameterPreviewDocViewModel : IoddDocBaseViewModel, IGroupAware<IParameterConfigSource>
    {
        private static readonly ILogger Logger = Logger<IoddParameterPreviewDocViewModel>.Create();

        private readonly INotificationService _notificationService;
        /// <summary>
        /// Names of parameters whose value failed to load in the current import; cleared at the
        /// start of each import and read at its end to choose between a warning and a success
        /// notification.
        /// </summary>
        private readonly List<string> _importErrorIds = new();
        /// <summary>
        /// MenuSet captured in Attach and restored on reload events; stays null when no tabbed view
        /// existed at Attach, and a reload then keeps the current MenuSet.
        /// </summary>
        private MenuSet? _defaultIodd;
        /// <summary>
        /// Source subscribed in Attach, kept so Dispose can remove the handler.
        /// </summary>
        private IParameterConfigSource? _instance;
        /// <summary>
        /// Distinct value editors reached during the latest import; a new list is created for each
        /// event that carries a configuration.
        /// </summary>
        private List<ValueEditorViewModel>? _valueEditors;

        public IoddParameterPreviewDocViewModel(
            IPinningService pinningService,
            IIoddStandardValues standardValues,
            ITreeViewExpansionReminder treeViewExpansionReminder,
            IIoddManager ioddManager,
            ISensorVariableFactory sensorVariableFactory,
            INotificationService notificationService,
            IClipboard clipboard,
            IIolDeviceMenuFactory deviceMenuFactory,
            IWindowManager windowManager,
            IEnumerable<IDeviceTableContextItemProvider>? contextItemProviders)
            : base(
                pinningService,
                standardValues,
                treeViewExpansionReminder,
                ioddManager,
                sensorVariableFactory,
                notificationService,
                clipboard,
                deviceMenuFactory,
                windowManager,
                null,
                contextItemProviders)
        {
            this._notificationService = notificationService;
        }

        /// <summary>
        /// Subscription happens before the tabbed view check, so events still arrive even when no
        /// default MenuSet could be recorded.
        /// </summary>
        public void Attach(IParameterConfigSource instance)
        {
            this._instance = instance;
            instance.ParameterConfigChanged += this.Instance_ParameterConfigChanged;
            if (this.TabbedIoddViewModel == null)
            {
                return;
            }

            this._defaultIodd = this.TabbedIoddViewModel.MenuSet;
        }

        /// <summary>
        /// Only removes the handler from the given source; _instance is left unchanged.
        /// </summary>
        public void Detach(IParameterConfigSource instance)
        {
            if (instance != null)
            {
                instance.ParameterConfigChanged -= this.Instance_ParameterConfigChanged;
            }
        }

        public override void Dispose()
        {
            if (this._instance != null)
            {
                this._instance.ParameterConfigChanged -= this.Instance_ParameterConfigChanged;
            }

            base.Dispose();
        }

        /// <summary>
        /// Ties this document to IoddParameterPage items.
        /// </summary>
        public override bool IsAssociatedWithItem(IAssociableItem item)
        {
            return item is IoddParameterPage;
        }

        /// <summary>
        /// Restoring the MenuSet first on reload means values are written into the restored menu
        /// tree rather than the one currently shown.
        /// </summary>
        private void Instance_ParameterConfigChanged(object? sender, ParameterConfigChangedEventArgs e)
        {
            if (e.Reload)
            {
                this.TabbedIoddViewModel.MenuSet = this._defaultIodd ?? this.TabbedIoddViewModel.MenuSet;
            }

            // A reload event without a configuration ends here, after the MenuSet has been
            // restored.
            if (e.NewConfig == null)
            {
                return;
            }

            // Only the first setup is applied; its keys are variable ids, and values are byte
            // arrays or objects rendered with ToString.
            Dictionary<string, object> parameters = e.NewConfig.Setups.First().Settings;

            this._valueEditors = new List<ValueEditorViewModel>();
            var fileName = e.FileName;
            this.UpdateChangedParameters(fileName, this.GetIoddMenus(), parameters, e.ShowNotification);
        }

        /// <summary>
        /// Only composite entries are kept, because only they have children to walk.
        /// </summary>
        private List<ICompositeItemViewModel> GetIoddMenus()
        {
            var allMenus = new List<ICompositeItemViewModel>();

            foreach (IItemViewModel menu in this.TabbedIoddViewModel.Menus)
            {
                if (menu is ICompositeItemViewModel iol)
                {
                    allMenus.Add(iol);
                }
            }

            return allMenus;
        }

        /// <summary>
        /// Clearing first keeps errors from an earlier import out of this import's notification.
        /// </summary>
        private void UpdateChangedParameters(string fileName, List<ICompositeItemViewModel> ioddMenus, Dictionary<string, object> parameters, bool showNotification)
        {
            this._importErrorIds.Clear();

            foreach (ICompositeItemViewModel ioddMenu in ioddMenus)
            {
                this.UpdateParameterVmRecursively(ioddMenu, parameters);
            }

            this.SendImportErrorMessage(fileName, showNotification);
        }

        /// <summary>
        /// With failures for parameters named A and B, the warning body is the header line followed
        /// by "A" and "B" on separate lines. With no failures, a success message appears only when
        /// requested, and nothing is shown otherwise.
        /// </summary>
        private void SendImportErrorMessage(string fileName, bool showNotification)
        {
            if (this._importErrorIds.Count == 0)
            {
                if (showNotification)
                {
                    this._notificationService.NotifySuccess("Opening parameter set", $"Opened file {fileName}.", new DisplayOptions(DisplayDuration.For30Seconds), null);
                }

                return;
            }

            var importErrorVariables = "Error while importing the following variables:\n";
            foreach (string errorId in this._importErrorIds)
            {
                importErrorVariables = importErrorVariables + errorId + "\n";
            }

            this._notificationService.NotifyWarning("Error during parameter import", importErrorVariables, new DisplayOptions(DisplayDuration.For30Seconds), null);
        }

        /// <summary>
        /// Parameter leaves are updated and every other child is treated as a submenu; children
        /// that are not composite end the recursion at the null check. An exception from one
        /// parameter is logged and recorded, so the remaining parameters still load.
        /// </summary>
        private void UpdateParameterVmRecursively(ICompositeItemViewModel? ioddMenu, Dictionary<string, object> parameters)
        {
            if (ioddMenu?.Children == null)
            {
                return;
            }

            foreach (IItemViewModel childVm in ioddMenu.Children)
            {
                if (childVm is ParameterViewModel paramVm)
                {
                    try
                    {
                        this.UpdateParameterVm(paramVm, parameters);
                    }
                    catch (Exception e)
                    {
                        this._importErrorIds.Add(paramVm.Name);
                        Logger.Error(e, $"Error loading value for {paramVm.UniqueId} from parameter file for parameter set.");
                    }
                }
                else
                {
                    this.UpdateParameterVmRecursively(childVm as ICompositeItemViewModel, parameters);
                }
            }
        }

        private void UpdateParameterVm(ParameterViewModel paramVm, Dictionary<string, object> parameters)
        {
            ValueViewModel valueEditor = paramVm.ValueEditor;
            // Editors that are not ValueEditorViewModel cannot take file values and are left
            // untouched, not even reset to their default.
            if (valueEditor is not ValueEditorViewModel valueEditorViewModel)
            {
                return;
            }

            if (this._valueEditors != null && !this._valueEditors.Contains(valueEditorViewModel))
            {
                this._valueEditors.Add(valueEditorViewModel);
            }

            var paramId = paramVm.Variable.Id;

            // A parameter missing from the file is reset to its default instead of keeping a value
            // from a previously opened file.
            if (!parameters.ContainsKey(paramId))
            {
                paramVm.LoadDefaultValue();
                return;
            }

            string paramValueAsString;
            // Byte array values become hex text via ToHexString, and all other values use
            // ToString.
            if (parameters[paramId] is byte[] bytes)
            {
                paramValueAsString = bytes.ToHexString();
            }
            else
            {
                paramValueAsString = parameters[paramId].ToString();
            }

            // Combo box and octet string editors receive the file text unscaled.
            if (valueEditor is ComboBoxViewModel or OctetStringItemViewModel)
            {
                valueEditorViewModel.InitFromFile(paramValueAsString);
                return;
            }

            var scaledValue = ScaleValue(paramVm, paramVm.Item, paramValueAsString);

            valueEditorViewModel.InitFromFile(scaledValue);
        }

        /// <summary>
        /// Without scaling metadata, only booleans with a hex display format change, formatted as
        /// hex for the item's bit length. With scaling, unsigned, signed and float values are
        /// parsed and passed through the gradient and offset handler, and other types pass through
        /// unchanged. Parse exceptions propagate to UpdateParameterVmRecursively, which records
        /// them as import errors.
        /// </summary>
        private static string ScaleValue(IParameterViewModel parameterViewModel, IDataItem dataItem, string value)
        {
            var scaling = parameterViewModel.GetMetaDataValue<ScalingMetaData, Scaling>();
            var displayFormat = parameterViewModel.GetDisplayFormats().FirstOrDefault();

            if (scaling == null)
            {
                if (dataItem.DataType != Common.Import.DataItem.DataType.Boolean)
                {
                    return value;
                }

                return displayFormat!.Type is not DisplayFormatType.Hex
                    ? value
                    : new IntegerHexDisplayFormatHandler(dataItem.BitLength).FormatForDisplay(long.Parse(value));
            }

            var scalingHandler = new ScalingHandler(scaling.Gradient, scaling.Offset);

            return dataItem.DataType switch
            {
                Common.Import.DataItem.DataType.UInteger => $"{scalingHandler.ScaleForDisplay(ulong.Parse(value))}",
                Common.Import.DataItem.DataType.Integer => $"{scalingHandler.ScaleForDisplay(long.Parse(value))}",
                Common.Import.DataItem.DataType.Float => $"{scalingHandler.ScaleForDisplay(float.Parse(value))}",
                _ => value
            };
        }
    }
}
