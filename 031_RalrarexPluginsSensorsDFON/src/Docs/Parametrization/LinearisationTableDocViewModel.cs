/*
 * Shows a DFON device's linearisation table, with input values on the left and output values on
 * the right. SetupRelevantParameterCollection gathers every parameter the doc depends on into
 * _parameterCollection. InitializeParameterTables packs the table lists, the entry-count parameter
 * and the current range limits into a LinearisationTableConfiguration. The base class reads that
 * configuration back through GetActiveConfig, along with the header texts and the visibility flag.
 */
using System.Collections.Generic;
using System.Linq;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Collection;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Analog.Maximum;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Analog.Minimum;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Linearisation;
using Ralrarex.Plugins.Sensors.DFON.Pages;
using Ralrarex.Visuals.SensorPlugin.Docs.ElementaryComponents.LinearisationTable;
using Ralrarex.Plugins.Sensors.DFON.Parameters;

namespace Ralrarex.Plugins.Sensors.DFON.Docs.Parametrization
{
    public class LinearisationTableDocViewModel : LinearisationTableDocViewModelBase<DfonDeviceModelBase>
    {
        /// <summary>
        /// Built by InitializeParameterTables and returned by GetActiveConfig; it stays null until
        /// that method has run.
        /// </summary>
        private LinearisationTableConfiguration _tableConfig;

        #region Constructor

        public LinearisationTableDocViewModel(IDeviceModelManager deviceModelManager)
            : base(deviceModelManager)
        { }

        #endregion

        #region Private Members
        /// <summary>
        /// Requires a DevicePage first; since &amp;&amp; short-circuits, the base check is
        /// consulted only for device pages.
        /// </summary>
        public override bool IsAssociatedWithItemAndModel(IAssociableItem item, object itemModel)
        {
            return item is DevicePage && base.IsAssociatedWithItemAndModel(item, itemModel);
        }

        /// <summary>
        /// Lists the enable and length parameters and the four current range limits. It then
        /// appends one parameter per item of the input table list and one per item of the output
        /// table list, in that order.
        /// </summary>
        protected override void SetupRelevantParameterCollection()
        {
            List<IDeviceParameter> parameterList = new List<IDeviceParameter>()
            {
                DeviceModel.GetParameter<ILinearizationTableEnableParameter>(),
                DeviceModel.GetParameter<ILinearisationTableLengthParameter>(),

                DeviceModel.GetParameter<OutputCurrentMinParameter>(),
                DeviceModel.GetParameter<OutputCurrentMaxParameter>(),
                DeviceModel.GetParameter<InputCurrentMinParameter>(),
                DeviceModel.GetParameter<InputCurrentMaxParameter>(),
            };

            parameterList.AddRange(DeviceModel.LinearisationTableInputParameters.Select(x => x.Parameter));
            parameterList.AddRange(DeviceModel.LinearisationTableOutputParameters.Select(x => x.Parameter));

            _parameterCollection = new ParameterCollection(parameterList);
        }

        protected override void InitializeParameterTables()
        {
            // The input and output current min/max parameters serve as the lower and upper range
            // values of each axis. The enable parameter is collected above but is not part of this
            // configuration.
            _tableConfig = new LinearisationTableConfiguration
            {
                InputTableParameterList = DeviceModel.LinearisationTableInputParameters,
                OutputTableParameterList = DeviceModel.LinearisationTableOutputParameters,
                EntryCountParameter = DeviceModel.GetParameter<ILinearisationTableLengthParameter>(),
                InputValueLrvParameter = DeviceModel.GetParameter<InputCurrentMinParameter>(),
                InputValueUrvParameter = DeviceModel.GetParameter<InputCurrentMaxParameter>(),
                OutputValueLrvParameter = DeviceModel.GetParameter<OutputCurrentMinParameter>(),
                OutputValueUrvParameter = DeviceModel.GetParameter<OutputCurrentMaxParameter>(),
            };
        }

        /// <summary>
        /// The table is shown regardless of device state.
        /// </summary>
        protected override bool CheckVisibility()
        {
            return true;
        }

        protected override LinearisationTableConfiguration GetActiveConfig()
        {
            return _tableConfig;
        }

        /// <summary>
        /// Literal column captions, not taken from DocTitles like the doc titles are.
        /// </summary>
        protected override string GetLeftHeaderText()
        {
            return "Input";
        }

        protected override string GetRightHeaderText()
        {
            return "Output";
        }

        #endregion
    }
}
