/*
 * Builds a right-pane group on the alternative pane that lists seven device values as text rows.
 * The group appears beside any of eight document types. On initialization it asks the device model
 * for each parameter by its interface type and wraps each one in a text-and-text-block row,
 * passing true for every row. It is one of three right-pane groups in this folder that share the
 * same document list and differ in SortingIndex.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.TitleTemplates;
using GroupTitles = Ralrarex.Common.SensorPlugin.TitleTemplates.GroupTitles;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Plugins.Sensors.SELTETOR.Docs;
using Ralrarex.Plugins.Sensors.SELTETOR.Docs.Bases;
using Ralrarex.Plugins.Sensors.SELTETOR.Docs.Bases.SwitchingSignalChannels;
using Ralrarex.Plugins.Sensors.SELTETOR.Docs.Parametrization.SubDocs;

namespace Ralrarex.Plugins.Sensors.SELTETOR.Groups.RightPane
{
    public class ConditionDataGroupViewModel : DeviceGroupBaseViewModel<SELTETORDeviceModelBase>
    {
        public ConditionDataGroupViewModel(IDeviceModelManager deviceModelManager)
            : base(deviceModelManager)
        {
        }

        public override string DisplayName => GroupTitles.ConditionData;

        /// <summary>
        /// The index 2 sits between the states group's 1 and the process-data-out group's 100, so
        /// changing it can reorder the three right-pane groups relative to each other.
        /// </summary>
        public override int SortingIndex => 2;

        public override bool IsOnAlternativePane { get; } = true;

        /// <summary>
        /// Matches on document type alone and does not consult the item. The same eight types are
        /// listed in StatesGroupViewModel and ProcessDataOutGroupViewModel, so a new document that
        /// should show all three right-pane groups must be added to each list.
        /// </summary>
        public override bool IsGroupAssociatedWith(Common.PluginInterfaces.AddOn.IItemModelContainer item, Common.PluginInterfaces.IDocViewModel doc)
        {
            return doc is Ssc1DocViewModelBase ||
                   doc is Ssc2DocViewModelBase ||
                   doc is AnalogOutputDocViewModelBase ||
                   doc is SioDocViewModelBase ||
                   doc is SensorAdjustmentDocViewModelBase ||
                   doc is DataAcquisitionDocViewModelBase ||
                   doc is SaveAndRestoreParametersDocViewModel ||
                   doc is DiagnosisDocViewModel;
        }

        protected override void InitializeDeviceGroupComponents()
        {
            // Rows are added in call order: device state, boot cycles, number of tarings,
            // operation time over lifetime, then since power-up, CPU temperature and physical
            // input signal. Each parameter is looked up by interface type on DeviceModel.
            AddComponent(new Visuals.SensorPlugin.Groups.ElementaryComponents.DeviceGroupTextAndTextBlockParameterViewModel(DeviceModel.GetParameter<Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.DetailedDeviceStatus.IDeviceStateParameter>(), true));
            AddComponent(new Visuals.SensorPlugin.Groups.ElementaryComponents.DeviceGroupTextAndTextBlockParameterViewModel(DeviceModel.GetParameter<Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Misc.IBootCyclesLifeTimeParameter>(), true));
            AddComponent(new Visuals.SensorPlugin.Groups.ElementaryComponents.DeviceGroupTextAndTextBlockParameterViewModel(DeviceModel.GetParameter<Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Misc.INumberOfTaringsLifeTimeParameter>(), true));
            AddComponent(new Visuals.SensorPlugin.Groups.ElementaryComponents.DeviceGroupTextAndTextBlockParameterViewModel(DeviceModel.GetParameter<Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Misc.IOperationTimeLifeTimeParameter>(), true));
            AddComponent(new Visuals.SensorPlugin.Groups.ElementaryComponents.DeviceGroupTextAndTextBlockParameterViewModel(DeviceModel.GetParameter<Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Misc.IOperationTimePowerUpParameter>(), true));
            AddComponent(new Visuals.SensorPlugin.Groups.ElementaryComponents.DeviceGroupTextAndTextBlockParameterViewModel(DeviceModel.GetParameter<Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Misc.ICpuTemperatureParameter>(), true));
            // This last row mixes namespaces with the others, taking its interface from
            // Parameters.Implementations.Misc rather than Parameter.Misc.
            AddComponent(new Visuals.SensorPlugin.Groups.ElementaryComponents.DeviceGroupTextAndTextBlockParameterViewModel(DeviceModel.GetParameter<Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Misc.IPhysicalInputSignalParameter>(), true));
        }
    }
}
