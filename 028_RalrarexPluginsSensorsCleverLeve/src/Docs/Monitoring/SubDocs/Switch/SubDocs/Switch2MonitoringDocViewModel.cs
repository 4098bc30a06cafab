/*
 * Provides the switch 2 counterpart of the switch 1 monitoring view model, built on
 * Ssc2DocViewModelBase. It is flagged as a monitoring doc and is offered only under a
 * SwitchMonitoringTabbedDocViewModel. It restricts device access on an attached
 * IHaveDeviceAccessRestriction and lifts the restriction on detach.
 */
using Autofac;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.CleverLevel.Base;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.HelpTip.Service;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Visuals.SensorPlugin.Groups.Interfaces;

namespace Ralrarex.Plugins.Sensors.CleverLevel.Docs.Monitoring.SubDocs.Switch.SubDocs
{
    /// <summary>
    /// The monitoring DocViewModel for the FLEX Digital Ouput 2.
    /// </summary>
    public sealed class Switch2MonitoringDocViewModel : Ssc2DocViewModelBase, IGroupAware<IHaveDeviceAccessRestriction>
    {
        #region Constructor

        public Switch2MonitoringDocViewModel(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory, IHelpTipServiceAllocator helpTipServiceAllocator) : base(deviceModelManager, chartAreaFactory, helpTipServiceAllocator)
        {
            // Assigned after the base constructor returns, like in the switch 1 doc.
            IsMonitoringDoc = true;
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Passes true here and false in Detach; a null instance is skipped by both.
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
        /// Association depends only on the parent type, with no device model test.
        /// </summary>
        public override bool IsAssociatedWithItem(IAssociableItem item)
        {
            return item is SwitchMonitoringTabbedDocViewModel;
        }
    }

}
