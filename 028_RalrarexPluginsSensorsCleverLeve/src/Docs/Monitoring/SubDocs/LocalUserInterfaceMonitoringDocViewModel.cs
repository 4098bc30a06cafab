/*
 * Defines a local user interface monitoring sub-document that is offered only under a
 * MonitoringTabbedDocViewModel. The device model resolved for its IFlexSensor item model must also
 * be CleverLevelFlexDeviceModel3014 or CleverLevelFlexDeviceModel3003. While a group member
 * implementing IHaveDeviceAccessRestriction is attached, device access is restricted, and the
 * restriction is lifted on detach. It builds no components of its own.
 */
using Autofac;
using Ralrarex.Common.Flex.Devices;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.CleverLevel.Docs;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Visuals.SensorPlugin.Groups.Interfaces;

namespace Ralrarex.Plugins.Sensors.CleverLevel.Docs.Monitoring.SubDocs
{
    public sealed class LocalUserInterfaceMonitoringDocViewModel : DeviceDocBaseViewModel<CleverLevelDeviceModelBase>, IGroupAware<IHaveDeviceAccessRestriction>, IDependOnItemAndModel
    {
        public LocalUserInterfaceMonitoringDocViewModel(IDeviceModelManager deviceModelManager) : base(deviceModelManager)
        {
            DisplayName = DocTitles.LocalUserInterface;
        }

        public override int SortingIndex
        {
            get
            {
                // A constant, so this doc's position among its siblings never depends on the
                // device.
                return 3;
            }
        }

        public bool IsAssociatedWithItemAndModel(IAssociableItem item, object itemModel)
        {
            // The parent type is tested before any device lookup, so a wrong parent never reaches
            // the model manager.
            if (!(item is MonitoringTabbedDocViewModel))
            {
                return false;
            }

            if (itemModel is IFlexSensor device)
            {
                
                // Uses the manager field inherited from the base class, which the constructor
                // passed through.
                var m = _deviceModelManager.GetDeviceModelFor(device);

                return m is CleverLevelFlexDeviceModel3014 || m is CleverLevelFlexDeviceModel3003;
            }
            // Any item model that is not an IFlexSensor, null included, is rejected.
            return false;
        }

        public void Attach(IHaveDeviceAccessRestriction instance)
        {
            // The null-conditional call turns a null instance into a no-op, matching Detach.
            instance?.RestrictDeviceAccess(true);
        }

        public void Detach(IHaveDeviceAccessRestriction instance)
        {
            instance?.RestrictDeviceAccess(false);
        }

        /// <summary>
        /// Left empty on purpose, so the base class gets no extra components for this doc.
        /// </summary>
        protected override void InitializeDeviceDocComponents()
        {
        }
    }
}
