/*
 * Input/output tab nested in the Parametrization doc, offered only for IIoLinkSensor models whose
 * device model carries the OutputABAddition.
 */
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Plugins.Sensors.EBxxx.DeviceModelAdditions;

namespace Ralrarex.Plugins.Sensors.EBxxx.Docs.Parametrization.SubDocs.InputOutput
{
    public sealed class OutputABParametrizationTabbedDocViewModel
        : TabbedDeviceDocViewModelBase<EBxxxDeviceModelBase>, IDependOnItemAndModel
    {
        public OutputABParametrizationTabbedDocViewModel(IDeviceModelManager deviceModelManager)
            : base(deviceModelManager)
        {
            DisplayName = DocTitles.InputOutput;
        }

        /// <summary>
        /// Sort key 4 among the Parametrization sub-docs.
        /// </summary>
        public override int SortingIndex => 4;

        public bool IsAssociatedWithItemAndModel(IAssociableItem item, object itemModel)
        {
            // All three tests must hold; && short-circuits, so GetDeviceModelFor runs only once
            // itemModel is an IIoLinkSensor and item is the Parametrization doc.
            return itemModel is IIoLinkSensor sensor &&
                   item is ParametrizationTabbedDocViewModel &&
                   GetDeviceModelFor(sensor).HasAddition<OutputABAddition>();
        }
    }
}
