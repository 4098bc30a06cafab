/*
 * Extension methods on DeviceGroupBaseViewModel. One collects the numeric parameters shown in
 * visible grids, both grids placed directly in the group and grids nested in visible containers.
 * The other resolves the device model of a sensor item through the device model manager and leaves
 * the association decision to the supplied condition.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.Measurement;
using System.Linq;

namespace Ralrarex.Visuals.Utils
{
    public static class DeviceGroupBaseViewModelExtensions
    {
        /// <summary>
        /// Returns all Parameters shown in the DataGrids (<see cref="DeviceGroupGridViewModel"/>) that are shown in this instance.
        /// </summary>
        public static INumericParameter[] GetVisibleNumericGridParameters<TDeviceModel>(
            this DeviceGroupBaseViewModel<TDeviceModel> deviceGroupViewModel) where TDeviceModel : class, IDeviceModel
        {
            // Both lists are searched, and only entries that are DeviceGroupGridViewModel are
            // kept, so a grid held in the containers list counts as direct.
            var directDataGrids =
                deviceGroupViewModel.DeviceGroupComponents.Concat(deviceGroupViewModel.DeviceGroupComponentContainers)
                    .OfType<DeviceGroupGridViewModel>();
            // A nested grid is reached only through a visible container, so everything inside a
            // hidden container is skipped.
            var containedDataGrids = deviceGroupViewModel.DeviceGroupComponentContainers.Where(x => x.IsVisible).SelectMany(x => x.DeviceGroupComponents.OfType<DeviceGroupGridViewModel>());
            // Each grid, direct or nested, must also be visible itself. Its parameters come from
            // GetVisibleNumericParameters, which reads only the grid's text-box columns.
            var result = directDataGrids.Concat(containedDataGrids).Where(x => x.IsVisible).SelectMany(x => x.GetVisibleNumericParameters()).ToArray();

            return result;
        }

        /// <summary>
        /// Returns true if this view model is opened for an <paramref name="item"/>, the <paramref name="deviceModelDependentIsAssociatedCondition"/> is not null, and the <paramref name="deviceModelDependentIsAssociatedCondition"/> says this view model is associated.
        /// </summary>
        public static bool IsAssociatedWithDeviceModel<TDeviceModel>(
            this DeviceGroupBaseViewModel<TDeviceModel> deviceGroupViewModel, Common.PluginInterfaces.AddOn.IItemModelContainer item,
            Common.PluginInterfaces.IDocViewModel doc, IDeviceModelManager deviceModelManager,
            DeviceModelDependentIsAssociatedCondition deviceModelDependentIsAssociatedCondition)
            where TDeviceModel : class, IDeviceModel
        {
            // A missing condition returns false before the item is looked at.
            if (deviceModelDependentIsAssociatedCondition == null)
            {
                return false;
            }

            // Items whose model is not a sensor, and sensors for which the manager finds no device
            // model, fall through to false.
            if (item.ItemModel is Common.Devices.ISensor sensor)
            {
                var relevantDeviceModel = deviceModelManager.GetDeviceModelFor(sensor);
                if (relevantDeviceModel != null)
                {
                    return deviceModelDependentIsAssociatedCondition.IsAssociatedWith(item, doc, relevantDeviceModel);
                }
            }

            return false;
        }
    }
}
