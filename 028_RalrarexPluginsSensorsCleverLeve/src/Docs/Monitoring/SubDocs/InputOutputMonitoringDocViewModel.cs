/*
 * Provides the input/output monitoring sub-document for CleverLevel devices. It claims a slot only
 * in a monitoring tabbed document whose model resolves to a CleverLevelFlexDeviceModelLxFSBase
 * device model. As a group member, it restricts device access on objects attached to it and lifts
 * the restriction when they are detached.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.Interfaces;
using Ralrarex.Visuals.SensorPlugin.Groups.Interfaces;
using Autofac;
using Ralrarex.Common.Flex.Devices.FlexCom;
using Ralrarex.Common.SensorPlugin.DeviceLayer;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.HelpTip.Service;

namespace Ralrarex.Plugins.Sensors.CleverLevel.Docs.Monitoring.SubDocs
{
    public class InputOutputMonitoringDocViewModel : CleverLevel.Base.InputOutputDocViewModelBase,
        IGroupAware<IHaveDeviceAccessRestriction>, IDependOnItemAndModel
    {
        public InputOutputMonitoringDocViewModel(IDeviceModelManager deviceModelManager,
            IChartAreaFactory chartAreaFactory, IHelpTipServiceAllocator helpTipServiceAllocator)
            : base(deviceModelManager, chartAreaFactory, helpTipServiceAllocator)
        {
        }

        #region DeviceDocViewModel Members

        public override int SortingIndex
        {
            get { return 1; }
        }

        public override string DisplayName
        {
            get { return Visuals.SensorPlugin.Docs.DocTitles.InputOutput; }
        }

        public bool IsAssociatedWithItemAndModel(IAssociableItem item, object itemModel)
        {
            // Only monitoring tabbed documents qualify, so other containers never host this view.
            if (item is not MonitoringTabbedDocViewModel)
            {
                return false;
            }

            // Requires both a FlexComSensor model and a device model of this family, so other
            // FlexCom devices are rejected.
            if (itemModel is FlexComSensor flexComSensor
                && _deviceModelManager.GetDeviceModelFor(flexComSensor) is CleverLevelFlexDeviceModelLxFSBase)
            {
                return true;
            }

            return false;
        }

        #endregion

        #region Group restriction members

        public void Attach(IHaveDeviceAccessRestriction instance)
        {
            // Null instances are ignored on both attach and detach.
            instance?.RestrictDeviceAccess(true);
        }

        public void Detach(IHaveDeviceAccessRestriction instance)
        {
            instance?.RestrictDeviceAccess(false);
        }

        #endregion

        /// <summary>
        /// Left empty, so this view sets no line-signal-dependent parameters.
        /// </summary>
        protected override void SetLineSignalDependentParameters()
        {
        }
    }
}
