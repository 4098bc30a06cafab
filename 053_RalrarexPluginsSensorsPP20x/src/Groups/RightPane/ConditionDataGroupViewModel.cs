/*
 * Builds the right-pane group of read-only device condition values: device state, device
 * temperature, CPU temperature, operating time since power-up and ambient pressure.
 * IsOnAlternativePane places it on the alternative pane, beside StatesGroupViewModel, which uses
 * the same document test. Each value is read from DeviceModel inside
 * InitializeDeviceGroupComponents, so the model must be set before that method runs.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Misc;
using Ralrarex.Plugins.Sensors.PP20x.Docs.Bases;
using Ralrarex.Plugins.Sensors.PP20x.Docs.Bases.SwitchingSignalChannels;
using Ralrarex.Plugins.Sensors.PP20x.Docs.Parametrization.SubDocs;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using JetBrains.Annotations;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.DetailedDeviceStatus;

namespace Ralrarex.Plugins.Sensors.PP20x.Groups.RightPane
{
    [UsedImplicitly]
    public class ConditionDataGroupViewModel : DeviceGroupBaseViewModel<PP20xDeviceModelBase>
    {
        #region  Construction and Destruction 

        public ConditionDataGroupViewModel(IDeviceModelManager deviceModelManager) : base(deviceModelManager)
        {
        }

        #endregion



        #region  public members 

        public override string DisplayName
        {
            get
            {
                return GroupTitles.ConditionData;
            }
        }

        public override int SortingIndex
        {
            get
            {
                // StatesGroupViewModel shares this pane and returns 1 here, which orders it
                // relative to this group.
                return 2;
            }
        }

        public override bool IsOnAlternativePane
        {
            get
            {
                return true;
            }
        }

        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            // The `is` tests also match any subclass of these base types. Every other document,
            // including null, gives false, and the item argument is not consulted.
            if (doc is ProcessValueChartDocViewModelBase
                || doc is Ssc1DocViewModelBase
                || doc is Ssc2DocViewModelBase
                || doc is SaveAndRestoreParametersDocViewModel
            )
            {
                return true;
            }

            return false;
        }

        protected override void InitializeDeviceGroupComponents()
        {
            // All five components pass true as the second argument, whereas the MDC descriptor
            // components in the left-pane group pass false. The components are added directly to
            // the group rather than to a section.
            AddComponent(
                new DeviceGroupTextAndTextBlockParameterViewModel(
                    DeviceModel.GetParameter<IDeviceStateParameter>(), true));

            AddComponent(
                new DeviceGroupTextAndTextBlockParameterViewModel(
                    DeviceModel.GetParameter<IDeviceTemperatureParameter>(), true));

            AddComponent(
                new DeviceGroupTextAndTextBlockParameterViewModel(
                    DeviceModel.GetParameter<ICpuTemperatureParameter>(), true));

            AddComponent(
                new DeviceGroupTextAndTextBlockParameterViewModel(
                    DeviceModel.GetParameter<IOperationTimePowerUpParameter>(), true));

            AddComponent(
                new DeviceGroupTextAndTextBlockParameterViewModel(
                    DeviceModel.GetParameter<IAmbientPressureParameter>(), true));
        }
        #endregion
    }
}
