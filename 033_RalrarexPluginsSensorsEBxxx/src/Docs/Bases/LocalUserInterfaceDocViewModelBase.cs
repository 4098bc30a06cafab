/*
 * Base for the local user interface document, titled from DocTitles and sorted at index 3. It
 * associates only with a monitoring or parametrization tabbed document, chosen by IsMonitoringDoc,
 * and only for IO-Link sensors whose device model has the LED addition.
 */
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Plugins.Sensors.EBxxx.DeviceModelAdditions;
using Ralrarex.Plugins.Sensors.EBxxx.Docs.Monitoring;
using Ralrarex.Plugins.Sensors.EBxxx.Docs.Parametrization;

namespace Ralrarex.Plugins.Sensors.EBxxx.Docs.Bases
{
    public abstract class LocalUserInterfaceDocViewModelBase : DeviceDocBaseViewModel<EBxxxDeviceModelBase>,
            IDependOnItemAndModel
    {
        /// <summary>
        /// Subclasses set this to select which tabbed document type they attach to.
        /// </summary>
        protected bool IsMonitoringDoc = false;
        public override int SortingIndex => 3;

        protected LocalUserInterfaceDocViewModelBase(IDeviceModelManager deviceModelManager) : base(deviceModelManager)
        {
            DisplayName = DocTitles.LocalUserInterface;
        }

        public bool IsAssociatedWithItemAndModel(IAssociableItem item, object itemModel)
        {
            if (itemModel is not IIoLinkSensor deviceModel)
            {
                return false;
            }

            if (IsMonitoringDoc && item is MonitoringTabbedDocViewModel ||
                !IsMonitoringDoc && item is ParametrizationTabbedDocViewModel)
            {
                var deviceModel2 = GetDeviceModelFor(deviceModel);
                // A null device model, or one without LedAddition, yields false.
                return deviceModel2?.HasAddition<LedAddition>() == true;
            }

            return false;
        }

        protected override void InitializeDeviceDocComponents()
        {
        }
    }
}
