/*
 * Builds the condition-monitoring document for an OE40 device page, which displays one detailed
 * device status component. The constructor sets the title and clears the monitoring flag. The base
 * class is expected to call InitializeDeviceDocComponents, which reads the detailed device state
 * parameter from the device model and wraps it in a status view model.
 */
using System.ComponentModel;
using System.Windows;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.OE40.Docs.Bases;
using Ralrarex.Plugins.Sensors.OE40.Pages;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Visuals.SensorPlugin.Docs.ElementaryComponents.DetailedDeviceStatus;
using Caliburn.Micro;

namespace Ralrarex.Plugins.Sensors.OE40.Docs
{
    public class CmDocViewModel : DeviceDocBaseViewModel<OE40DeviceModelBase>, IHaveMonitoringOrParametrizationDocFlag
    {
        /// <summary>
        /// Backing field for IsMonitoringDoc. It is protected, so derived classes can change it
        /// without the public setter.
        /// </summary>
        protected bool _isMonitoringDoc;

        public CmDocViewModel(IDeviceModelManager deviceModelManager) : base(deviceModelManager)
        {
            DisplayName = DocTitles.ConditionMonitoring;

            // This marks the document as not a monitoring document. The public setter lets callers
            // flip it later.
            IsMonitoringDoc = false;
        }

        public bool IsMonitoringDoc
        {
            get => _isMonitoringDoc;
            set => _isMonitoringDoc = value;
        }

        /// <summary>
        /// Sibling documents tied to DevicePage use 0 and 1, so this document comes after the
        /// Monitoring and Parametrization tabs.
        /// </summary>
        public override int SortingIndex => 3;
        public override bool IsAssociatedWithItem(IAssociableItem item)
        {
            return item is DevicePage;
        }

        protected override void InitializeDeviceDocComponents()
        {
            // The parameter type is written with its full namespace. The component's data source
            // is the device model's detailed device state parameter.
            AddDeviceDocComponent(new DetailedDeviceStatusViewModel(DeviceModel.GetParameter<Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.DetailedDeviceStatus.IDetailedDeviceStateParameter>()));
        }
    }
}
