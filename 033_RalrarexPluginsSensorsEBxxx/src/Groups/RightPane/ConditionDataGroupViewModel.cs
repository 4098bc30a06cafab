/*
 * Condition data group on the alternative pane, listing six device readings: state, current
 * temperature, lifetime minimum and maximum temperature, lifetime operation time and lifetime
 * revolutions count. It appears for any doc that derives from the encoder, SSC or input/output doc
 * bases, and for the save-and-restore doc. InitializeDeviceGroupComponents fetches each parameter
 * from the device model and wraps it in a text-and-text-block row.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Misc;
using Ralrarex.Common.SensorPlugin.TitleTemplates;
using Ralrarex.Plugins.Sensors.EBxxx.Docs.Bases;
using Ralrarex.Plugins.Sensors.EBxxx.Docs.Parametrization.SubDocs;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.DetailedDeviceStatus;

namespace Ralrarex.Plugins.Sensors.EBxxx.Groups.RightPane
{
    public class ConditionDataGroupViewModel : DeviceGroupBaseViewModel<EBxxxDeviceModelBase>
    {
        public ConditionDataGroupViewModel(IDeviceModelManager deviceModelManager) : base(deviceModelManager)
        {
        }

        public override string DisplayName => GroupTitles.ConditionData;
        /// <summary>
        /// Index 3 orders it after the states group, which uses index 1 on the same pane.
        /// </summary>
        public override int SortingIndex => 3;
        public override bool IsOnAlternativePane => true;

        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            // The checks are against base classes, so they match every derived doc; a new encoder,
            // SSC or input/output doc picks up this group without a change here.
            return doc is EncoderDocViewModelBase ||
                   doc is SscDocViewModelBase ||
                   doc is InputOutputDocViewModelBase ||
                   doc is SaveAndRestoreParametersDocViewModel;
        }

        protected override void InitializeDeviceGroupComponents()
        {
            // Rows are added in display order, and each one passes true as the second constructor
            // argument.
            var state = DeviceModel.GetParameter<IDeviceStateParameter>();
            AddComponent<DeviceGroupTextAndTextBlockParameterViewModel>(new DeviceGroupTextAndTextBlockParameterViewModel(state, true));
            
            var temperature = DeviceModel.GetParameter<IDeviceTemperatureParameter>();
            AddComponent<DeviceGroupTextAndTextBlockParameterViewModel>(new DeviceGroupTextAndTextBlockParameterViewModel(temperature, true));
            
            // The two temperature lifetime parameters are fetched by concrete type, while state
            // and current temperature are fetched by interface.
            var temperatureLifeTimeMin = DeviceModel.GetParameter<TemperatureLifeTimeMinParameter>();
            AddComponent<DeviceGroupTextAndTextBlockParameterViewModel>(new DeviceGroupTextAndTextBlockParameterViewModel(temperatureLifeTimeMin, true));
            
            var temperatureLifeTimeMax = DeviceModel.GetParameter<TemperatureLifeTimeMaxParameter>();
            AddComponent<DeviceGroupTextAndTextBlockParameterViewModel>(new DeviceGroupTextAndTextBlockParameterViewModel(temperatureLifeTimeMax, true));
            
            var operationTimeLifeTime = DeviceModel.GetParameter<OperationTimeLifeTimeParameter>();
            AddComponent<DeviceGroupTextAndTextBlockParameterViewModel>(new DeviceGroupTextAndTextBlockParameterViewModel(operationTimeLifeTime, true));
            
            var revolutionsCountTimeLifeTime = DeviceModel.GetParameter<RevolutionsCountTimeLifeTimeParameter>();
            AddComponent<DeviceGroupTextAndTextBlockParameterViewModel>(new DeviceGroupTextAndTextBlockParameterViewModel(revolutionsCountTimeLifeTime, true));
        }
    }
}
