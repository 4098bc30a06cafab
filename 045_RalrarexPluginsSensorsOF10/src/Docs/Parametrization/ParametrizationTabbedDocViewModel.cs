/*
 * Top-level parametrization tab container for the OF10 device model: it appears for device pages
 * with sorting index 1, between the monitoring tab at 0 and the condition-monitoring doc at 3.
 * Sub-documents such as save and restore name this type as their association target.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.OF10.Docs.Parametrization.SubDocs;
using Ralrarex.Plugins.Sensors.OF10.Pages;
using Ralrarex.Visuals.SensorPlugin.Docs;

namespace Ralrarex.Plugins.Sensors.OF10.Docs.Parametrization
{
    public sealed class ParametrizationTabbedDocViewModel : TabbedDeviceDocViewModelBase<OF10DeviceModelBase>
    {
        /// <inheritdoc />
        public ParametrizationTabbedDocViewModel(IDeviceModelManager deviceModelManager) : base(deviceModelManager)
        {
            DisplayName = DocTitles.Parametrization;
        }

        public override int SortingIndex
        {
            get
            {
                // A constant index; it is never computed from state.
                return 1;
            }
        }

        /// <inheritdoc />
        public override bool IsAssociatedWithItem(IAssociableItem item)
        {
            // Only DevicePage instances or their subclasses match; null gives false.
            return item is DevicePage;
        }

    }
}
