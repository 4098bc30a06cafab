/*
 * Shows a read-only status menu of four numeric device parameters: low edge, middle point, high
 * edge and amplitude. The group attaches only to measurement documents. When
 * InitializeDeviceGroupComponents runs, it builds one text-and-text-block view model per
 * parameter. Each parameter is fetched from the base class's DeviceModel, so that model must
 * already be set.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Common.Utils;
using Ralrarex.Common.PluginInterfaces.Texts;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Plugins.Sensors.PADxx.Docs.Bases;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Misc;

namespace Ralrarex.Plugins.Sensors.PADxx.Groups.LeftPane
{
    public class StatusMenuGroupViewModel : DeviceGroupBaseViewModel<IPADxxDeviceModel>
    {
        public StatusMenuGroupViewModel(
            IDeviceModelManager deviceModelManager) : base(deviceModelManager)
        {
        }

        public override string DisplayName => GroupTitles.StatusMenu;
        public override int SortingIndex => 0;

        /// <summary>
        /// The item argument is ignored and only the document type decides. Any document deriving
        /// from MeasurementDocViewModelBase matches, so the group appears for every such document,
        /// whatever item is selected.
        /// </summary>
        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            return doc is MeasurementDocViewModelBase;
        }

        protected override void InitializeDeviceGroupComponents()
        {
            // The four AddComponent calls run in a fixed sequence: low edge, middle point, high
            // edge, amplitude. Each one looks up its parameter by interface type on the current
            // DeviceModel.
            AddComponent(
                new DeviceGroupTextAndTextBlockParameterNumericViewModel(
                    DeviceModel.GetParameter<ILowEdgeParameter>()));

            AddComponent(
                new DeviceGroupTextAndTextBlockParameterNumericViewModel(
                    DeviceModel.GetParameter<IMiddlePointParameter>()));

            AddComponent(
                new DeviceGroupTextAndTextBlockParameterNumericViewModel(
                    DeviceModel.GetParameter<IHighEdgeParameter>()));

            AddComponent(
                new DeviceGroupTextAndTextBlockParameterNumericViewModel(
                    DeviceModel.GetParameter<IAmplitudeParameter>()));
        }
    }
}
