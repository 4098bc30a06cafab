/*
 * Adds a quality-settings group that holds a single editable entry for the quality-bit threshold
 * parameter. The entry is shown in parametrization and monitoring documents. The group has
 * SortingIndex 1, while the other groups here use 0. The parameter is fetched without a
 * HasParameter check, so the device model is expected to provide it.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Quality;
using Ralrarex.Plugins.Sensors.Minetro.Docs;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;

namespace Ralrarex.Plugins.Sensors.Minetro.Groups
{
    public sealed class QualityParametersGroupViewModel : DeviceGroupBaseViewModel<MinetroDeviceModelBase>
    {
        public QualityParametersGroupViewModel(IDeviceModelManager deviceModelManager) :
            base(deviceModelManager)
        {
        }

        public override string DisplayName
        {
            get
            {
                return GroupTitles.QualitySettings;
            }
        }

        public override int SortingIndex => 1;
        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            return doc is ParametrizationDocViewModel || doc is MonitoringDocViewModel;
        }

        protected override void InitializeDeviceGroupComponents()
        {
            AddComponent(
                new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<QualityBitThresholdLongParameter>()));
        }
    }
}
