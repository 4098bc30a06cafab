/*
 * Monitoring view of switching channel 1. When a tabbed document asks whether this view belongs to
 * it, the answer depends on which tabbed document is asking and, for one of them, on the sensor's
 * device model. As a side effect, each positive answer sets DisplayName. While group members are
 * attached, their device access is restricted.
 */
using System.Windows;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.Conductivity.Docs.Bases;
using Ralrarex.Plugins.Sensors.Conductivity.DeviceModelAdditions;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Visuals.SensorPlugin.Groups.Interfaces;
using MathNet.Numerics.Statistics;

namespace Ralrarex.Plugins.Sensors.Conductivity.Docs.Monitoring.SubDocs
{
    public class Ssc1MonitoringDocViewModel : Ssc1DocViewModelBase, IGroupAware<IHaveDeviceAccessRestriction>,
                                              IDependOnItemAndModel
    {
        public Ssc1MonitoringDocViewModel(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory)
            : base(deviceModelManager, chartAreaFactory)
        {
        }

        /// <summary>
        /// Marks this instance as the monitoring variant for Ssc1DocViewModelBase.
        /// </summary>
        protected override bool IsMonitoring => true;

        /// <summary>
        /// Returns false unless the model is an IIoLink sensor. Whenever it returns true, it also
        /// sets DisplayName, so the title depends on which tabbed document asked last.
        /// </summary>
        public bool IsAssociatedWithItemAndModel(IAssociableItem item, object itemModel)
        {
            if (itemModel is not IIoLinkSensor sensor)
            {
                return false;
            }

            // On the general monitoring tab, this view only appears for sensors without the
            // PACxxSwitchAddition, titled as switching signal channel 1.
            if (item is MonitoringTabbedDocViewModel)
            {
                // The null-conditional call yields null when no device model is found for the
                // sensor.
                bool? hasSwitchAddition = GetDeviceModelFor(sensor)?.HasAddition<PACxxSwitchAddition>();

                // Null (no model) gives false, a model with the addition gives false, and only a
                // model without it gives true.
                if (hasSwitchAddition.HasValue && !hasSwitchAddition.Value)
                {
                    DisplayName = DocTitles.SwitchingSignalChannel1;

                    return true;
                }

                return false;
            }
            
            // On the SSC monitoring tab, the view always appears for an IIoLink sensor, titled
            // Switch1, without checking the model.
            if (item is SscsMonitoringTabbedDocViewModel)
            {
                DisplayName = DocTitles.Switch1;

                return true;
            }

            return false;
        }
        
        /// <summary>
        /// Restricts device access on a non-null member while it is attached; Detach lifts it
        /// again.
        /// </summary>
        public void Attach(IHaveDeviceAccessRestriction instance)
        {
            if (instance is not null)
            {
                instance.RestrictDeviceAccess(true);
            }
        }

        public void Detach(IHaveDeviceAccessRestriction instance)
        {
            if (instance is not null)
            {
                instance.RestrictDeviceAccess(false);
            }
        }
    }
}
