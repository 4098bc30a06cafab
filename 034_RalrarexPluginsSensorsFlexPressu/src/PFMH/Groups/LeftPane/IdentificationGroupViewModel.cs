/*
 * Builds the identification panel for a pressure sensor document, a left-pane group that shows
 * identity and product data taken from a PfmhDeviceModel. IsGroupAssociatedWith decides whether
 * the group belongs to a document and remembers the sensor it found.
 * SetupRelevantParameterCollection lists the device parameters the group is tied to, and
 * InitializeComponents lays out the rows. The layout code reads the remembered sensor, so it
 * depends on an association having succeeded before components are built.
 */
using Ralrarex.Common.Flex.Devices;
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows;
using Ralrarex.Common.Flex.Devices.FlexCom;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.Flex.Pressure.PFMH.Docs;
using Ralrarex.Plugins.Sensors.Flex.Pressure.PFMH.Parameters;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Collection;
using Ralrarex.Common.Utils;
using Ralrarex.Visuals.SensorPlugin.Groups.Interfaces;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PFMH.Groups.LeftPane
{
    public class IdentificationGroupViewModel : ShowWhenAllReadGroupViewModelBase<PfmhDeviceModel>
    {
        /// <summary>
        /// Set only when IsGroupAssociatedWith accepts an item and read in AddGroupComponents;
        /// until then it is null and the Identity lookup there would throw.
        /// </summary>
        private FlexComSensor _device;

        public IdentificationGroupViewModel(IDeviceModelManager deviceModelManager) : base(deviceModelManager)
        {
        }

        public override string DisplayName => GroupTitles.SensorInfo;

        public override int SortingIndex => 1;

        /// <summary>
        /// Accepts only when the document derives from Docs.DocViewModelBase and the item's model
        /// is a FlexComSensor. Each accepted call overwrites the stored sensor, so the last
        /// accepted item wins.
        /// </summary>
        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            // The type pattern both tests and binds, so a null ItemModel fails the match and the
            // method returns false without touching _device.
            if (doc is Docs.DocViewModelBase && item.ItemModel is FlexComSensor device)
            {
                _device = device;
                return true;
            }

            return false;
        }

        protected override void InitializeComponents()
        {
            AddGroupComponents();
        }

        /// <summary>
        /// The list holds the raw parameters, for example TagParameter, DescriptorParameter and
        /// AutoAdjustBetaLongParameter. The layout below instead shows derived ones such as
        /// TagCalculatedParameter and AutoAdjustBetaCalculatedFloatParameter. PressureUnitParameter
        /// and CellTypeLimitsParameterCalculated are listed here but get no row of their own.
        /// </summary>
        protected override void SetupRelevantParameterCollection()
        {

            var relevantParameters = new List<IDeviceParameter>
            {
                DeviceModel.GetParameter<SerialNumberParameter>(),
                DeviceModel.GetParameter<TagParameter>(),
                DeviceModel.GetParameter<LongTagParameter>(),
                DeviceModel.GetParameter<PollingAddressParameter>(),
                DeviceModel.GetParameter<LoopCurrentModeParameter>(),
                DeviceModel.GetParameter<DescriptorParameter>(),
                DeviceModel.GetParameter<MessageParameter>(),
                DeviceModel.GetParameter<DateYearParameter>(),
                DeviceModel.GetParameter<DateMonthParameter>(),
                DeviceModel.GetParameter<DateDayParameter>(),
                DeviceModel.GetParameter<VersionParameter>(),
                DeviceModel.GetParameter<AccuracyParameter>(),
                DeviceModel.GetParameter<CellTypeParameter>(),
                DeviceModel.GetParameter<CellTypeLimitsParameterCalculated>(),
                DeviceModel.GetParameter<MeasurementTypeParameter>(),
                DeviceModel.GetParameter<ConnectionTypeParameter>(),
                DeviceModel.GetParameter<OilFillingParameter>(),
                DeviceModel.GetParameter<ProcessConnectionParameter>(),
                DeviceModel.GetParameter<ConnectorTypeParameter>(),
                DeviceModel.GetParameter<ConnectorMaterialParameter>(),
                DeviceModel.GetParameter<AutoAdjustAlphaParameter>(),
                DeviceModel.GetParameter<AutoAdjustBetaLongParameter>(),
                DeviceModel.GetParameter<PressureUnitParameter>(),
                DeviceModel.GetParameter<ProductCodeParameter>(),
            };


            // Assigns the inherited field, replacing any collection built earlier.
            _parameterCollection = new ParameterCollection(relevantParameters);
        }

        /// <summary>
        /// Lays out three blocks: an untitled block holding the product code, then "Product
        /// identification", then "Product data", which ends with a production-date notification.
        /// The false passed to several row constructors is the same second argument each time.
        /// </summary>
        private void AddGroupComponents()
        {
            // The ?. operator makes prodDate null when Identity is not a FlexDeviceIdentity or has
            // no production date, instead of throwing.
            var prodDate = (_device.Identity as FlexDeviceIdentity)?.ProductionDate;
            // The empty section comes first, and the product code row is added through the group's
            // own AddComponent rather than through a section object.
            AddSection(new DeviceGroupEmptySectionViewModel());

            // An empty description and IsReadOnly = true make this a display-only row for the
            // product code.
            AddComponent(
                new DeviceGroupTextAndTextBlockParameterStringViewModel(
                    DeviceModel.GetParameter<ProductCodeParameter>(), false, descriptionText: string.Empty)
                { IsReadOnly = true });

            var productIdentificationSection =
                AddSection(new DeviceGroupSectionViewModel("Product identification"));

            productIdentificationSection.AddComponent(
                new DeviceGroupTextAndTextBlockParameterNumericViewModel(DeviceModel.GetParameter<SerialNumberParameter>(),
                    false));

           
            // Tag, long tag, descriptor and message use text-box rows bound to the calculated
            // parameters, not to the raw ones listed in SetupRelevantParameterCollection.
            productIdentificationSection.AddComponent(
                new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<TagCalculatedParameter>()));
            productIdentificationSection.AddComponent(
                new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<LongTagCalculatedParameter>()));
            productIdentificationSection.AddComponent(
                new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<PollingAddressParameter>()));
            productIdentificationSection.AddComponent(
                new DeviceGroupTextAndComboBoxViewModel(DeviceModel.GetParameter<LoopCurrentModeParameter>()));
            productIdentificationSection.AddComponent(
                new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<DescriptorCalculatedParameter>()));
            productIdentificationSection.AddComponent(
                new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<MessageCalculatedParameter>()));
            // Year, month and day are separate parameters, so each gets its own text-box row.
            productIdentificationSection.AddComponent(
                new DeviceGroupTextAndTextBoxViewModel(
                    DeviceModel.GetParameter<DateYearParameter>()));
            productIdentificationSection.AddComponent(
                new DeviceGroupTextAndTextBoxViewModel(
                    DeviceModel.GetParameter<DateMonthParameter>()));
            productIdentificationSection.AddComponent(
                new DeviceGroupTextAndTextBoxViewModel(
                    DeviceModel.GetParameter<DateDayParameter>()));


            var productDataSection =
                AddSection(new DeviceGroupSectionViewModel("Product data"));

            
            // Version is the only state row shown with DisplayMode.ValueAndCode; the other state
            // rows in this section use CodeOnly.
            productDataSection.AddComponent(
                new DeviceGroupTextAndTextBlockParameterStateViewModel(
                    DeviceModel.GetParameter<VersionParameter>(),
                    false, DisplayMode.ValueAndCode));

            productDataSection.AddComponent(
                new DeviceGroupTextAndTextBlockParameterStateViewModel(
                    DeviceModel.GetParameter<AccuracyParameter>(), false, DisplayMode.CodeOnly));
             // Cell type is shown through its calculated string parameter with an empty
             // description. CellTypeParameter, the one listed as relevant, is not bound to any
             // row.
             productDataSection.AddComponent(
                new DeviceGroupTextAndTextBlockParameterStringViewModel(DeviceModel.GetParameter<CellTypeStringParameterCalculated>(), false, String.Empty));
            productDataSection.AddComponent(
                new DeviceGroupTextAndTextBlockParameterStateViewModel(
                    DeviceModel.GetParameter<MeasurementTypeParameter>(), false, DisplayMode.CodeOnly));
            productDataSection.AddComponent(
                new DeviceGroupTextAndTextBlockParameterStateViewModel(DeviceModel.GetParameter<ConnectionTypeParameter>(), false, DisplayMode.CodeOnly));
            productDataSection.AddComponent(
                new DeviceGroupTextAndTextBlockParameterStateViewModel(DeviceModel.GetParameter<OilFillingParameter>(), false, DisplayMode.CodeOnly));
            productDataSection.AddComponent(
                new DeviceGroupTextAndTextBlockParameterStateViewModel(DeviceModel.GetParameter<ProcessConnectionParameter>(), false, DisplayMode.CodeOnly));
            productDataSection.AddComponent(
                new DeviceGroupTextAndTextBlockParameterStateViewModel(DeviceModel.GetParameter<ConnectorTypeParameter>(), false, DisplayMode.CodeOnly));
            productDataSection.AddComponent(
                new DeviceGroupTextAndTextBlockParameterStateViewModel(DeviceModel.GetParameter<ConnectorMaterialParameter>(), false, DisplayMode.CodeOnly));
            // Alpha is shown as a read-only numeric block from the raw parameter.
            productDataSection.AddComponent(
                new DeviceGroupTextAndTextBlockParameterNumericViewModel(
                    DeviceModel.GetParameter<AutoAdjustAlphaParameter>(), false));
            // Beta is shown in a text box from its calculated float parameter, unlike alpha.
            productDataSection.AddComponent(
                new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<AutoAdjustBetaCalculatedFloatParameter>()));
            // When the IsNullOrEmpty extension reports the date as absent, the notification gets
            // an empty string instead of a bare "Production date: " label. Otherwise the date is
            // interpolated into the message after that prefix.
            productDataSection.AddComponent(
                new DeviceGroupNotificationViewModel(!prodDate.IsNullOrEmpty() ? $"Production date: {prodDate}" : ""));
        }
    }
}
