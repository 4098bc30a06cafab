/*
 * Defines the group that lets the user choose the OGxxx measurement mode through radio buttons
 * bound to MeasurementModeParameter, inside a section titled "Operation mode". Unlike the
 * condition and measurement groups, it does not override IsOnAlternativePane, so it keeps the base
 * class value for that setting.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Mode;
using Ralrarex.Plugins.Sensors.OGxxx.Docs;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;

namespace Ralrarex.Plugins.Sensors.OGxxx.Groups
{
    public class OperationModeGroupViewModel : DeviceGroupBaseViewModel<OGxxxDeviceModelBase>
    {
        public OperationModeGroupViewModel(IDeviceModelManager deviceModelManager) : base(deviceModelManager)
        {
        }

        public override string DisplayName => GroupTitles.MeasurementMode;
        public override int SortingIndex => 2;

        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            return doc is MonitoringDocViewModel || doc is ParametrizationDocViewModel;
        }

        protected override void InitializeDeviceGroupComponents()
        {
            // AddSection returns the section it was given, which lets the radio-button component
            // be chained onto it in one expression.
            AddSection(new DeviceGroupSectionViewModel("Operation mode"))
                .AddComponent(new DeviceGroupRadioButtonsViewModel(
                    DeviceModel.GetParameter<MeasurementModeParameter>()));
        }
    }
}
