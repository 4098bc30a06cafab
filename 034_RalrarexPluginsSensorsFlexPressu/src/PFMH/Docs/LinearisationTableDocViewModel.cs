/*
 * Configures the linearisation table document for PFMH devices on DevicePage items. Its parameter
 * collection joins the pressure unit and cell type parameters with every input, output and raw
 * table parameter from the device model. InitializeParameterTables builds the single table
 * configuration, with pressure as input and current as output. GetActiveConfig returns that
 * object, and it holds null until that method has run.
 */
using Ralrarex.Plugins.Sensors.Flex.Pressure.PFMH.Pages;
using System.Collections.Generic;
using System.Linq;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Collection;
using Ralrarex.Plugins.Sensors.Flex.Pressure.PFMH.Parameters;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Visuals.SensorPlugin.Docs.ElementaryComponents.LinearisationTable;
using Ralrarex.Visuals.SensorPlugin.Docs.PendingChanges;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PFMH.Docs
{
    public class LinearisationTableDocViewModel : LinearisationTableDocViewModelBase<PfmhDeviceModel>
    {
        private LinearisationTableConfiguration _tableConfig;
        public LinearisationTableDocViewModel(IDeviceModelManager deviceModelManager) : base(deviceModelManager)
        {
        }

        public override bool IsAssociatedWithItemAndModel(IAssociableItem item, object itemModel)
        {
            // Both checks must pass: the item must be a DevicePage, and the base class must also
            // accept the item and its model.
            return item is DevicePage && base.IsAssociatedWithItemAndModel(item, itemModel);
        }

        protected override void SetupRelevantParameterCollection()
        {
            var parameterList = new List<IDeviceParameter>
            {
                DeviceModel.GetParameter<PressureUnitParameter>(),
                DeviceModel.GetParameter<CellTypeParameter>(),
                DeviceModel.GetParameter<CellTypeLimitsParameterCalculated>()
            };
            // Input and output entries are wrappers, so only their Parameter is added; the raw
            // parameters are added as they are.
            parameterList.AddRange(DeviceModel.LinearisationTableInputParameters.Select(x => x.Parameter));
            parameterList.AddRange(DeviceModel.LinearisationTableOutputParameters.Select(x => x.Parameter));
            parameterList.AddRange(DeviceModel.LinearisationTableRawParameters);
            
            _parameterCollection = new ParameterCollection(parameterList);
        }

        protected override void InitializeParameterTables()
        {
            // The input range runs from the calculated zero percent pressure to the calculated
            // hundred percent pressure, and the output range from the zero to the hundred percent
            // current. The entry count comes from the parameter that implements
            // ILinearisationTableLengthParameter.
            _tableConfig = new LinearisationTableConfiguration
            {
                InputTableParameterList = DeviceModel.LinearisationTableInputParameters,
                OutputTableParameterList = DeviceModel.LinearisationTableOutputParameters,
                EntryCountParameter = DeviceModel.GetParameter<ILinearisationTableLengthParameter>(),

                InputValueLrvParameter = DeviceModel.GetParameter<PressureAtZeroPercentCalculatedFloatParameter>(),
                InputValueUrvParameter = DeviceModel.GetParameter<PressureAtHundredPercentCalculatedFloatParameter>(),

                OutputValueLrvParameter = DeviceModel.GetParameter<CurrentAtZeroPercentParameter>(),
                OutputValueUrvParameter = DeviceModel.GetParameter<CurrentAtHundredPercentParameter>()
            };
        }

        protected override bool CheckVisibility()
        {
            // Always true, so this check never hides the table.
            return true;
        }

        protected override LinearisationTableConfiguration GetActiveConfig()
        {
            return _tableConfig;
        }

        protected override string GetLeftHeaderText()
        {
            return "Input pressure";
        }

        protected override string GetRightHeaderText()
        {
            return "Output current";
        }

        protected override void InitializeDeviceDocComponents()
        {
            PendingChangesViewModel.ShowPendingChangeCount = false;
            PendingChangesViewModel.SetAdditionalTextToMeasurementValueWarning();
            // The pending-change settings are made before the base initialization runs.
            base.InitializeDeviceDocComponents();
        }
    }
}
