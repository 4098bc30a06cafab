/*
 * Defines the tabbed switch monitoring doc that appears under a MonitoringTabbedDocViewModel and
 * serves as the parent the switch 1 and switch 2 docs attach to. Its association check filters by
 * device model, excluding models derived from CleverLevelFlexDeviceModelLxFSBase.
 */
using Autofac;
using Ralrarex.Common.Flex.Devices;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.CleverLevel.Docs;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Visuals.SensorPlugin.Groups.Interfaces;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.HelpTip.Service;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.State;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric;
using Ralrarex.Plugins.Sensors.CleverLevel.Base;
using Caliburn.Micro;
using Ralrarex.Common.Devices;
using System.Windows.Controls;
using System.ComponentModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes;

namespace Ralrarex.Plugins.Sensors.CleverLevel.Docs.Monitoring.SubDocs.Switch
{
    public sealed class SwitchMonitoringTabbedDocViewModel : TabbedDeviceDocViewModelBase<CleverLevelDeviceModelBase>, IDependOnItemAndModel
    {
        /// <summary>
        /// A separate reference to the same manager given to the base, used only by the association
        /// check.
        /// </summary>
        private readonly IDeviceModelManager _deviceModelManager;

        public SwitchMonitoringTabbedDocViewModel(IDeviceModelManager deviceModelManager) : base(deviceModelManager)
        {
            DisplayName = DocTitles.Switches;
            _deviceModelManager = deviceModelManager;
        }

        public bool IsAssociatedWithItemAndModel(IAssociableItem item, object itemModel)
		        {
            // The parent type is tested first; any other parent is rejected before the item model
            // is looked at.
            if(!(item is MonitoringTabbedDocViewModel))
            {
                return false; 
            } 
            if (itemModel is IFlexSensor device)
            {
                // Passes whenever the resolved model is not LxFS-based, including a null result,
                // because "is not" on null yields true.
                return _deviceModelManager.GetDeviceModelFor(device) is not CleverLevelFlexDeviceModelLxFSBase;
            }
            // Unlike the local user interface doc, an item model that is not an IFlexSensor, null
            // included, is accepted.
            return true;
        }
}
}
