/*
 * Builds the product identification panel for a PBMX device model. It names the device parameters
 * the group is concerned with and adds display components for some of them. Both steps are
 * overrides that the base class invokes, and both fetch parameters from the inherited DeviceModel
 * by type. The list stored in _parameterCollection and the components that are added are built
 * separately, so changing one does not change the other.
 */
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Collection;
using Ralrarex.Plugins.Sensors.Flex.Pressure.PBMX.Parameters;
using Ralrarex.Plugins.Sensors.Flex.Pressure.PBMX.Docs;

using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using System.Collections.Generic;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PBMX.Groups.LeftPane
{
    public class IdentificationGroupViewModel : ShowWhenAllReadGroupViewModelBase<PbmxDeviceModel>
    {
        public IdentificationGroupViewModel(IDeviceModelManager deviceModelManager)
            : base(deviceModelManager)
        {
        }

        public override string DisplayName => "Product Identification";
        public override int SortingIndex => 1;

        /// <summary>
        /// Returns true for any document that is a Docs.DocViewModelBase or derives from it, and
        /// false for null or any other document type. The item argument is never consulted.
        /// </summary>
        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
            => doc is Docs.DocViewModelBase;

        protected override void InitializeComponents()
        {
            AddGroupComponents();
        }

        protected override void SetupRelevantParameterCollection()
        {
            // Nineteen parameters are listed here, more than the five that AddGroupComponents
            // displays. The collection is therefore not derived from the components and has to be
            // edited on its own.
            List<IDeviceParameter> collection = new List<IDeviceParameter>()
            {
                DeviceModel.GetParameter<SerialNumberParameter>(),
                DeviceModel.GetParameter<FirmwareVersionParameter>(),
                DeviceModel.GetParameter<HardwareVersionParameter>(),
                DeviceModel.GetParameter<FactoryIdentityParameter>(),
                DeviceModel.GetParameter<TagParameter>(),
                DeviceModel.GetParameter<SensorTypeParameter>(),
                DeviceModel.GetParameter<OutputSignalParameter>(),
                DeviceModel.GetParameter<PressureRangeParameter>(),
                DeviceModel.GetParameter<KindOfPressureParameter>(),
                DeviceModel.GetParameter<PressureRangeParameterCalculated>(),
                DeviceModel.GetParameter<SealTypeParameter>(),
                DeviceModel.GetParameter<HousingMaterialParameter>(),
                DeviceModel.GetParameter<ElectricalConnectorParameter>(),
                DeviceModel.GetParameter<OilFillingParameter>(),
                DeviceModel.GetParameter<ApprovalsParameter>(),
                DeviceModel.GetParameter<DisplayTypeParameter>(),
                DeviceModel.GetParameter<AtexParameter>(),
                DeviceModel.GetParameter<ProductionDateParameter>(),
                DeviceModel.GetParameter<CalibrationDateParameter>(),
            };

            // Replaces the inherited _parameterCollection with a new collection each time this
            // method runs.
            _parameterCollection = new ParameterCollection(collection);
        }

        private void AddGroupComponents()
        {
            // Serial number, firmware version, hardware version and factory identity are added as
            // text-block components. The Tag below is the only entry given a text box.
            AddComponent(
              new DeviceGroupTextAndTextBlockParameterStringViewModel(
                  DeviceModel.GetParameter<SerialNumberParameter>()));

            AddComponent(
               new DeviceGroupTextAndTextBlockParameterStringViewModel(
                   DeviceModel.GetParameter<FirmwareVersionParameter>()));

            AddComponent(
               new DeviceGroupTextAndTextBlockParameterStringViewModel(
                   DeviceModel.GetParameter<HardwareVersionParameter>()));

            AddComponent(
                new DeviceGroupTextAndTextBlockParameterStringViewModel(
                    DeviceModel.GetParameter<FactoryIdentityParameter>()));

            AddComponent(
                 new DeviceGroupTextAndTextBoxViewModel(
                    DeviceModel.GetParameter<TagParameter>()));
        }
    }
}
