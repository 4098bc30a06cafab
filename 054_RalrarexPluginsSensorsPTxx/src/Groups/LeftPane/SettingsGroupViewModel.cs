/*
 * Builds the general settings group for PTxx device models, shown in the monitoring and
 * parametrization documents. It always adds a combo box for the device's unit selection parameter.
 * It adds an input damping text box only when the device model has an IInputDampingParameter.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.MeasurementValues;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Input;
using Ralrarex.Plugins.Sensors.PTxx.Docs;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;

namespace Ralrarex.Plugins.Sensors.PTxx.Groups.LeftPane
{
    public class SettingsGroupViewModel : DeviceGroupBaseViewModel<PTxxDeviceModelBase>
    {
        public SettingsGroupViewModel(IDeviceModelManager deviceModelManager)
            : base(deviceModelManager)
        {
        }

        public override string DisplayName => GroupTitles.GeneralSettings;
        public override int SortingIndex => 1;

        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            // Unlike the calibration group, association depends only on the document type and not
            // on the item.
            return doc is MonitoringDocViewModel || doc is ParametrizationDocViewModel;
        }

        protected override void InitializeDeviceGroupComponents()
        {
            AddComponent(new DeviceGroupTextAndComboBoxViewModel(DeviceModel.GetParameter<IUnitSelectionStateParameter>()));

            // The HasParameter check guards the GetParameter call, so devices without input
            // damping simply get no damping field.
            if (DeviceModel.HasParameter<IInputDampingParameter>())
            {
                AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<IInputDampingParameter>()));
            }
        }
    }
}
