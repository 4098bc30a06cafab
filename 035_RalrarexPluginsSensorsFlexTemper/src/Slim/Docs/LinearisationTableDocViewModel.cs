/*
 * Provides the linearisation table page for 2203 models, mapping input voltage in millivolts to
 * output current in milliamperes. The table configuration is built once from the device model's
 * input and output parameter lists, the user LRV/URV parameters and the table length, then
 * returned for every later request. Before the page initializes, the base pre-init task runs and
 * then the device table service uploads the table.
 */
using System.Threading.Tasks;

using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Collection;
using Ralrarex.Plugins.Sensors.Flex.Temperature.Slim.DeviceModels;
using Ralrarex.Plugins.Sensors.Flex.Temperature.Slim.DeviceModels.Parameters.FlexTop2203;
using Ralrarex.Plugins.Sensors.Flex.Temperature.Slim.DeviceModels.Parameters.FlexTop2203.Tables;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Visuals.SensorPlugin.Docs.ElementaryComponents.LinearisationTable;
using Ralrarex.Visuals.SensorPlugin.Docs.PendingChanges;
using Ralrarex.Visuals.SensorPlugin.Utils;

namespace Ralrarex.Plugins.Sensors.Flex.Temperature.Slim.Docs;

public class LinearisationTableDocViewModel : LinearisationTableDocViewModelBase<FlexTop2203DeviceModel> {
    private LinearisationTableConfiguration _tableConfig;

    public LinearisationTableDocViewModel(IDeviceModelManager deviceModelManager) : base(deviceModelManager) {
    }

    public override string DisplayName => "Linearisation Table";

    public override int SortingIndex => 2;

    /// <summary>
    /// Rejects any item that is not a DevicePage before the base check runs.
    /// </summary>
    public override bool IsAssociatedWithItemAndModel(IAssociableItem item, object itemModel) {
        if (item is not DevicePage) {
            return false;
        }

        return base.IsAssociatedWithItemAndModel(item, itemModel);
    }

    protected override void InitializeDeviceDocComponents() {
        base.InitializeDeviceDocComponents();

        PendingChangesViewModel.ShowPendingChangeCount = false;
        PendingChangesViewModel.SetAdditionalTextToMeasurementValueWarning();
    }

    /// <summary>
    /// The upload runs on the thread pool after the base task and shares its cancellation token. If
    /// the token is already cancelled when Task.Run is called, the upload delegate does not start.
    /// </summary>
    protected override IPreInitializationTask CreatePreInitTask() {
        var baseTask = base.CreatePreInitTask();

        return new ContinuationPreInitTask(baseTask, x => Task.Run(() => { DeviceModel.GetService<DeviceTemperatureTableService>().UploadTable(); }, baseTask.CancellationToken));
    }

    /// <summary>
    /// Only the table length parameter is tracked for this page.
    /// </summary>
    protected override void SetupRelevantParameterCollection() {
        _parameterCollection = new ParameterCollection(new[] { DeviceModel.GetParameter<TableLengthParameter>() });
    }

    protected override void InitializeParameterTables() {
        _tableConfig = new LinearisationTableConfiguration() {
            InputTableParameterList = DeviceModel.LinearisationTableInputParameters,
            OutputTableParameterList = DeviceModel.LinearisationTableOutputParameters,
            InputValueLrvParameter = DeviceModel.GetParameter<UserLrvParameter>(),
            InputValueUrvParameter = DeviceModel.GetParameter<UserUrvParameter>(),
            EntryCountParameter = DeviceModel.GetParameter<TableLengthParameter>()
        };
    }

    /// <summary>
    /// Calculation is on only while the input signal value equals the MilliVolt state, so the
    /// ThermoCouple state, for example, turns it off.
    /// </summary>
    protected override bool TableCalculationActive() {
        return DeviceModel.GetParameter<InputSignalParameter>().Value == (long)InputSignalParameter.States.MilliVolt;
    }

    /// <summary>
    /// Visibility asks whether MilliVolt is an active state of the base's type class parameter, not
    /// what the current value is.
    /// </summary>
    protected override bool CheckVisibility() {
        return TypeClassParameter.IsStateActive(InputSignalParameter.States.MilliVolt);
    }

    /// <summary>
    /// Returns null until InitializeParameterTables has run.
    /// </summary>
    protected override LinearisationTableConfiguration GetActiveConfig() {
        return _tableConfig;
    }

    protected override string GetLeftHeaderText() {
        return "Input Voltage (mV)";
    }

    protected override string GetRightHeaderText() {
        return "Output Current (mA)";
    }
}
