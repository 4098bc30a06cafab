/*
 * Defines the monitoring document. It passes its device-model manager and chart-area factory to
 * the base class and sorts first with index 0. As a group-aware member, it switches device access
 * restriction on when attached and off when detached.
 */
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.Devices;

using Ralrarex.Visuals.SensorPlugin.Groups.Interfaces;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Visuals.ChartArea;
using Autofac;

namespace Ralrarex.Plugins.Sensors.EAMxxx.Docs
{
    public class MonitoringDocViewModel : DocViewModelBase,
        IGroupAware<IHaveDeviceAccessRestriction>
    {

        public MonitoringDocViewModel(
           IDeviceModelManager deviceModelManager,
            IChartAreaFactory chartAreaFactory)
            : base(deviceModelManager, chartAreaFactory)
        { }

        public override int SortingIndex => 0;

        public override string DisplayName => Ralrarex.Visuals.SensorPlugin.Docs.DocTitles.Monitoring;


        /// <summary>
        /// A null instance is skipped by the null-conditional call, so attaching nothing has no
        /// effect.
        /// </summary>
        public void Attach(IHaveDeviceAccessRestriction instance)
        {
            instance?.RestrictDeviceAccess(isRestricted: true);
        }

        /// <summary>
        /// Always sets the restriction to false; it does not restore whatever state the instance
        /// had before Attach.
        /// </summary>
        public void Detach(IHaveDeviceAccessRestriction instance)
        {
            instance?.RestrictDeviceAccess(isRestricted: false);
        }


    }

}
