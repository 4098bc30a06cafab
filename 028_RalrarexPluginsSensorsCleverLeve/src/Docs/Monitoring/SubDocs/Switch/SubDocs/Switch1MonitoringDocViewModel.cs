/*
 * Provides the monitoring view model for switch 1, built on Ssc1DocViewModelBase, with its three
 * dependencies passed straight to the base. It marks itself as a monitoring doc and is offered
 * only under a SwitchMonitoringTabbedDocViewModel. When attached to a group member implementing
 * IHaveDeviceAccessRestriction, it turns device access restriction on, and it turns it off again
 * on detach.
 */
using Autofac;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.State;
using Ralrarex.Plugins.Sensors.CleverLevel.Base;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.HelpTip.Service;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Visuals.SensorPlugin.Groups.Interfaces;
using Caliburn.Micro;

namespace Ralrarex.Plugins.Sensors.CleverLevel.Docs.Monitoring.SubDocs.Switch.SubDocs
{
    /// <summary>
    /// The monitoring DocViewModel for the FLEX Digital Ouput 1.
    /// </summary>
    public sealed class Switch1MonitoringDocViewModel : Ssc1DocViewModelBase, IGroupAware<IHaveDeviceAccessRestriction>
    {

        #region Constructor

        public Switch1MonitoringDocViewModel(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory, IHelpTipServiceAllocator helpTipServiceAllocator) : base(deviceModelManager, chartAreaFactory, helpTipServiceAllocator)
        {
            // Set in the constructor body, so the flag is only in place after the base constructor
            // has finished.
            IsMonitoringDoc = true;
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Attach and Detach form a pair: Attach passes true, the matching Detach passes false, and
        /// both ignore a null instance.
        /// </summary>
        public void Attach(IHaveDeviceAccessRestriction instance)
        {
            instance?.RestrictDeviceAccess(true);
        }

        public void Detach(IHaveDeviceAccessRestriction instance)
        {
            instance?.RestrictDeviceAccess(false);
        }

        #endregion Public Methods

        /// <summary>
        /// Only the parent item's type is tested; no device model check is made here.
        /// </summary>
        public override bool IsAssociatedWithItem(IAssociableItem item)
        {
            return item is SwitchMonitoringTabbedDocViewModel;
        }


    }
}
