/*
 * Builds the linearisation-table document for the Flex device model, showing either a millivolt
 * table or a resistance table depending on the active sensor type class.
 * SetupRelevantParameterCollection gathers every parameter the document depends on, and
 * InitializeParameterTables builds one table configuration per table from the device model's input
 * and output lists. GetActiveConfig picks between the two and returns null until both exist, so it
 * depends on InitializeParameterTables having run. CheckVisibility, GetActiveConfig and
 * GetLeftHeaderText all read the same type-class states, so a change to one should be mirrored in
 * the others.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Collection;
using Ralrarex.Plugins.Sensors.Flex.Temperature.ConfigBus.Pages;
using Ralrarex.Plugins.Sensors.Flex.Temperature.ConfigBus.Parameters.Interfaces;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Visuals.SensorPlugin.Docs.ElementaryComponents.LinearisationTable;

using System.Linq;

namespace Ralrarex.Plugins.Sensors.Flex.Temperature.ConfigBus.Docs
{
    public class LinearisationTableDocViewModel :
        Visuals.SensorPlugin.Docs.ElementaryComponents.LinearisationTable.LinearisationTableDocViewModelBase<FlexTopConfigBusDeviceModel>
    {
        /// <summary>
        /// Millivolt table setup; stays null until InitializeParameterTables assigns it.
        /// </summary>
        private LinearisationTableConfiguration _milliVoltTableConfig;
        /// <summary>
        /// Resistance table setup; likewise null before initialisation.
        /// </summary>
        private LinearisationTableConfiguration _resistanceTableConfig;

        public LinearisationTableDocViewModel(IDeviceModelManager deviceModelManager) : base(deviceModelManager)
        {
        }

        /// <summary>
        /// Only device pages qualify, and for them the base check still has to agree.
        /// </summary>
        public override bool IsAssociatedWithItemAndModel(IAssociableItem item, object itemModel)
            => item is DevicePage && base.IsAssociatedWithItemAndModel(item, itemModel);

        protected override void SetupRelevantParameterCollection()
        {
            // Single-value parameters come first: the table enable flag, both table lengths, and
            // the lower and upper range values for output temperature, voltage and resistance.
            var deviceParameters = new System.Collections.Generic.List<IDeviceParameter>
            {
                this.DeviceModel.GetParameter<Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Linearisation.ILinearizationTableEnableParameter>(),
                this.DeviceModel.GetParameter<IMvLinearisationTableLengthParameter>(),
                this.DeviceModel.GetParameter<ILookUpTableResistanceLengthParameter>(),
                this.DeviceModel.GetParameter<IOutputTemperatureLrvParameter>(),
                this.DeviceModel.GetParameter<IOutputTemperatureUrvParameter>(),
                this.DeviceModel.GetParameter<IVoltageLrvParameter>(),
                this.DeviceModel.GetParameter<IVoltageUrvParameter>(),
                this.DeviceModel.GetParameter<IResistanceLrvParameter>(),
                this.DeviceModel.GetParameter<IResistanceUrvParameter>()
            };
            // Every parameter of all four table lists is then appended, in the order mV input, mV
            // output, resistance input, resistance output, so the collection size grows with table
            // length.
            deviceParameters.AddRange(this.DeviceModel.LinearisationTableInputParameters.Select(x => x.Parameter));
            deviceParameters.AddRange(this.DeviceModel.LinearisationTableOutputParameters.Select(x => x.Parameter));
            deviceParameters.AddRange(this.DeviceModel.LinearisationTableResistanceInputParameters.Select(x => x.Parameter));
            deviceParameters.AddRange(this.DeviceModel.LinearisationTableResistanceOutputParameters.Select(x => x.Parameter));

            this._parameterCollection = new ParameterCollection(deviceParameters);
        }

        protected override void InitializeParameterTables()
        {
            // In the millivolt table, the mV table length counts the entries and the voltage LRV
            // and URV bound the input values.
            this._milliVoltTableConfig = new LinearisationTableConfiguration
            {
                InputTableParameterList = this.DeviceModel.LinearisationTableInputParameters,
                OutputTableParameterList = this.DeviceModel.LinearisationTableOutputParameters,
                EntryCountParameter = this.DeviceModel.GetParameter<IMvLinearisationTableLengthParameter>(),
                InputValueLrvParameter = this.DeviceModel.GetParameter<IVoltageLrvParameter>(),
                InputValueUrvParameter = this.DeviceModel.GetParameter<IVoltageUrvParameter>(),
            };

            // The resistance table has the same shape, using the resistance table length and the
            // resistance LRV and URV.
            this._resistanceTableConfig = new LinearisationTableConfiguration
            {
                InputTableParameterList = this.DeviceModel.LinearisationTableResistanceInputParameters,
                OutputTableParameterList = this.DeviceModel.LinearisationTableResistanceOutputParameters,
                EntryCountParameter = this.DeviceModel.GetParameter<ILookUpTableResistanceLengthParameter>(),
                InputValueLrvParameter = this.DeviceModel.GetParameter<IResistanceLrvParameter>(),
                InputValueUrvParameter = this.DeviceModel.GetParameter<IResistanceUrvParameter>(),
            };
        }

        protected override bool CheckVisibility()
        {
            // The document is visible only while the type class is Mv or Ohm; every other state
            // hides it.
            return
                this.TypeClassParameter.IsStateActive(Visuals.SensorPlugin.Groups.GenericTemplates.Flex.SensorTypeClassParameter.States.Mv) ||
                this.TypeClassParameter.IsStateActive(Visuals.SensorPlugin.Groups.GenericTemplates.Flex.SensorTypeClassParameter.States.Ohm) ||
                this.TypeClassParameter.IsStateActive(Visuals.SensorPlugin.Groups.GenericTemplates.Flex.SensorTypeClassParameter.States.Ohm);
        }

        protected override LinearisationTableConfiguration GetActiveConfig()
        {
            // If either configuration has not been built yet, no table is offered.
            if (this._milliVoltTableConfig == null ||
                this._resistanceTableConfig == null)
            {
                return null;
            }

            // Millivolt is the default: with Ohm active the resistance table is returned, and with
            // Mv or any other state the millivolt table is returned.
            var config = this._milliVoltTableConfig;

            if (this.TypeClassParameter.IsStateActive(Visuals.SensorPlugin.Groups.GenericTemplates.Flex.SensorTypeClassParameter.States.Ohm) ||
                this.TypeClassParameter.IsStateActive(Visuals.SensorPlugin.Groups.GenericTemplates.Flex.SensorTypeClassParameter.States.Ohm))
            {
                config = this._resistanceTableConfig;
            }

            return config;
        }

        protected override string GetLeftHeaderText()
        {
            // The header text follows the same states: Mv gives Voltage, Ohm gives Resistance, and
            // anything else gives an empty header.
            if (this.TypeClassParameter.IsStateActive(Visuals.SensorPlugin.Groups.GenericTemplates.Flex.SensorTypeClassParameter.States.Mv))
            {
                return "Voltage";
            }

            if (this.TypeClassParameter.IsStateActive(Visuals.SensorPlugin.Groups.GenericTemplates.Flex.SensorTypeClassParameter.States.Ohm) ||
                this.TypeClassParameter.IsStateActive(Visuals.SensorPlugin.Groups.GenericTemplates.Flex.SensorTypeClassParameter.States.Ohm))
            {
                return "Resistance";
            }

            return string.Empty;
        }

        /// <summary>
        /// The right header is fixed regardless of state.
        /// </summary>
        protected override string GetRightHeaderText() => "Linearisation points";
    }
}
