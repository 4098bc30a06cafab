/*
 * Builds the left-pane group for PP20x devices that shows the measurement data channel: one
 * section with a radio-button choice of the MDC source and one section with the MDC descriptor
 * values (minimum range, maximum range, unit code, scale exponent). The constructor only passes
 * the device model manager to the base class. InitializeDeviceGroupComponents reads every
 * parameter from DeviceModel, so DeviceModel must be set before it runs.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Mdc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Mdc.MinMax;
using Ralrarex.Plugins.Sensors.PP20x.Docs.Monitoring.SubDocs;
using Ralrarex.Plugins.Sensors.PP20x.Docs.Parametrization.SubDocs;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using JetBrains.Annotations;

namespace Ralrarex.Plugins.Sensors.PP20x.Groups.LeftPane
{
    [UsedImplicitly]
    public class MeasurementDataChannelGroupViewModel : DeviceGroupBaseViewModel<PP20xDeviceModelBase>
    {
        #region  Construction and Destruction 

        public MeasurementDataChannelGroupViewModel(IDeviceModelManager deviceModelManager) : base(deviceModelManager)
        {
        }

        #endregion

        #region  public members 

        public override string DisplayName
        {
            get
            {
                return GroupTitles.MeasurementDataChannel;
            }
        }

        /// <summary>
        /// Other groups use this index to order among themselves; ConditionDataGroupViewModel also
        /// returns 2, but it sits on the alternative pane.
        /// </summary>
        public override int SortingIndex
        {
            get
            {
                return 2;
            }
        }

        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            // The item argument is ignored, so only the document type decides whether the group
            // shows. A null document matches neither type and yields false.
            return doc is DataAcquisitionMonitoringDocViewModel|| doc is DataAcquisitionParametrizationDocViewModel;
        }

        protected override void InitializeDeviceGroupComponents()
        {
            // Sections are added in this order, so source selection comes before the MDC
            // descriptor section in the group's section list.
            var sourceSelectionSection = AddSection(new DeviceGroupSectionViewModel("Source selection"));
            sourceSelectionSection.AddComponent(
                new DeviceGroupRadioButtonsViewModel(DeviceModel.GetParameter<IMdcSourceParameter>()));

            var mdcSection = AddSection(new DeviceGroupSectionViewModel("MDC descriptor"));
            var mdcMinRangeComponent =
                new DeviceGroupTextAndTextBlockParameterViewModel(DeviceModel.GetParameter<IMdcMinRangeParameter>(), false);

            var mdcMaxRangeComponent =
                new DeviceGroupTextAndTextBlockParameterViewModel(DeviceModel.GetParameter<IMdcMaxRangeParameter>(), false);

            // Unlike the other three descriptor components, this one passes an extra third
            // argument of true.
            var mdcUnitCodeComponent =
                new DeviceGroupTextAndTextBlockParameterViewModel(DeviceModel.GetParameter<IMdcUnitCodeParameter>(), false,
                    true);

            var mdcScaleExponentComponent =
                new DeviceGroupTextAndTextBlockParameterViewModel(
                    DeviceModel.GetParameter<IMdcScaleExponentParameter>(), false);

            // The four components are built first and only then added; their list order follows
            // these calls, so reordering the calls reorders the section.
            mdcSection.AddComponent(mdcMinRangeComponent);
            mdcSection.AddComponent(mdcMaxRangeComponent);
            mdcSection.AddComponent(mdcUnitCodeComponent);
            mdcSection.AddComponent(mdcScaleExponentComponent);
        }

        #endregion
    }
}
