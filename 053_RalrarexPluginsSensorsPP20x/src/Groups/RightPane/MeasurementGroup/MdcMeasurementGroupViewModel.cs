using System.ComponentModel;
using Ralrarex.Common.Flex.Devices;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Mdc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Pressure;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Temperature;
using Ralrarex.Plugins.Sensors.PP20x.Docs.Monitoring.SubDocs;
using Ralrarex.Plugins.Sensors.PP20x.Docs.Monitoring.SubDocs.SwitchingSignalChannels.SubDocs;
using Ralrarex.Plugins.Sensors.PP20x.Docs.Parametrization.SubDocs;
using Ralrarex.Plugins.Sensors.PP20x.Docs.Parametrization.SubDocs.SwitchingSignalChannels.SubDocs;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Visuals.SensorPlugin.VisibilityConditions;
using Caliburn.Micro;

namespace Ralrarex.Plugins.Sensors.PP20x.Groups.RightPane.MeasurementGroup
{
    /// <summary>
    ///     Defines the <see cref="MdcMeasurementGroupViewModel" />.
    /// </summary>
    public class MdcMeasurementGroupViewModel : DeviceGroupBaseViewModel<IDeviceModel>
    {
        /// <summary>
        ///     Initializes a new instance of the <see cref="MdcMeasurementGroupViewModel"/> class.
        /// </summary>
        /// <param name="deviceModelManager">The device model.</param>
        public MdcMeasurementGroupViewModel(IDeviceModelManager deviceModelManager) : base(deviceModelManager)
        {
        }

        /// <summary>
        ///     Gets the description for this group. This will shown in the header in the ui.
        /// </summary>
        public override string DisplayName => GroupTitles.Measurement;

        /// <summary>
        ///     Gets a value indicating whether this instance is on alternative pane.
        /// </summary>
        public override bool IsOnAlternativePane => true;

        /// <summary>
        ///     Gets the sorting index of this element.
        ///     This is used to visually sort this group against other <see cref="DeviceGroupBaseViewModel{TDeviceModel}" /> instances.
        /// </summary>
        public override int SortingIndex => 0;

        /// <summary>
        ///     Determines if an <see cref="IDeviceGroupViewModel{TDevice}" /> is associated with a document inheriting from
        ///     <see cref="IDocViewModel" />.
        /// </summary>
        /// <param name="item">The associated item model container.</param>
        /// <param name="doc">The document.</param>
        /// <returns>If a specific <see cref="IDeviceGroupViewModel{TDevice}" /> is associated with a document.</returns>
        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            //// If device is a flex sensor
            return !(item.ItemModel is IFlexSensor) && doc is
                SaveAndRestoreParametersDocViewModel or
                DataAcquisitionMonitoringDocViewModel or
                DataAcquisitionParametrizationDocViewModel or
                Ssc1MonitoringDocViewModel or
                Ssc1ParametrizationDocViewModel or
                Ssc2MonitoringDocViewModel or
                Ssc2ParametrizationDocViewModel;
        }

        /// <summary>
        ///     Initializes all <see cref="DeviceGroupComponentBase" />s in this instance.
        ///     Children can override these methods to add specific components to the group.
        /// </summary>
        protected override void InitializeDeviceGroupComponents()
        {
            // The live value is added first so it stays at the top of the group, above the offset
            // and temperature settings.
            AddComponent(new MdcMeasurementValueViewModel(DeviceModel!));

            // The source parameter is fetched once and shared by every visibility condition below,
            // so all of them follow the same selected source.
            MdcSourceParameter mdcSourceParameter = DeviceModel!.GetParameter<MdcSourceParameter>();

            // Each setting is only added when the device model provides it, so a device without
            // the parameter shows no empty row.
            if (DeviceModel!.HasParameter<IPressureOffsetParameter>())
            {
                // The pressure offset is relevant only while pressure is the selected source, so
                // it is hidden for any other source.
                StateVisibilityCondition isPressureStateActive = new(mdcSourceParameter, MdcSourceParameter.States.Pressure);

                AddComponent(new DeviceGroupTextAndTextBlockParameterNumericViewModel(DeviceModel!.GetParameter<IPressureOffsetParameter?>()))
                    .AddVisibilityCondition(isPressureStateActive);
            }

            // The offset for the second temperature is shown only while Temperature2 is the
            // selected source.
            if (DeviceModel!.HasParameter<IProcessTemperatureOffsetParameter>())
            {
                StateVisibilityCondition isTemperatureStateActive = new(mdcSourceParameter, MdcSourceParameter.States.Temperature2);

                AddComponent(new DeviceGroupTextAndTextBlockParameterNumericViewModel(
                        DeviceModel!.GetParameter<IProcessTemperatureOffsetParameter?>()))
                    .AddVisibilityCondition(isTemperatureStateActive);
            }

            // The process temperature setting shows for every assigned source except Temperature2,
            // which has its own offset row above.
            if (DeviceModel!.HasParameter<IProcessTemperatureParameter>())
            {
                // The flags are built from the states assigned on this parameter, so a source
                // state added later is included without changing this code.
                var notTemperature2State = mdcSourceParameter.GetAssignedStateFlagsExcept(MdcSourceParameter.States.Temperature2);

                StateVisibilityCondition isNoTemperatureState = new(mdcSourceParameter, notTemperature2State);

                AddComponent(new DeviceGroupTextAndTextBlockParameterNumericViewModel(
                        DeviceModel!.GetParameter<IProcessTemperatureParameter?>()))
                    .AddVisibilityCondition(isNoTemperatureState);
            }
        }
    }
}
