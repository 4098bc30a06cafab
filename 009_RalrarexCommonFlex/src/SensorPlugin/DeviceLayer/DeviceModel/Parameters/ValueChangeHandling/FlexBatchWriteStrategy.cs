/*
 * Downloads a Flex sensor's locally changed variables in one batch. It first runs the init hooks
 * and clears a config-successful flag variable on the device. Then it writes the selected
 * variables in deferred-write order and sets the flag again. After that it runs the after-download
 * hooks, power cycles the sensor if supported, re-reads the auto-sync variables and runs the
 * finish hooks. The flag variable is located once in the constructor. Progress text goes to the
 * given StringProgress at each stage.
 */
using Ralrarex.Common.Devices.IoLink.Variables;
using Ralrarex.Common.Devices.Variables;

namespace Ralrarex.Common.Flex.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ValueChangeHandling
{
    using System;
    using System.Linq;
    using System.Threading.Tasks;
    using Ralrarex.Common.Devices.IoLink;
    using Ralrarex.Common.Flex.Devices;
    using Ralrarex.Common.Flex.Devices.VariableDecorators;
    using Ralrarex.Common.Flex.MetaData;
    using Ralrarex.Common.Services.BackgroundTasks;
    using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ValueChangeHandling;
    using Ralrarex.Common.Utils;
    using MoreLinq;

    public class FlexBatchWriteStrategy : IBatchWriteStrategy
    {
        private readonly IBatchWriteProcessHooks _batchWriteProcessHooks;
        private readonly ISensorVariable? _configSuccessfulVariable;
        private readonly int _delayBeforePowerCycleMs;
        private readonly IFlexSensor _flexSensor;
        private readonly IVariableSyncEngine _syncEngine;

        public FlexBatchWriteStrategy(IFlexSensor flexSensor, IVariableSyncEngine syncEngine,
            IBatchWriteProcessHooks batchWriteProcessHooks, int delayBeforePowerCycleMs)
        {
            _flexSensor = flexSensor ?? throw new ArgumentNullException(nameof(flexSensor));
            // Picks the first plain variable that is an ISensorVariable and whose metadata marks
            // it as the config-successful flag. The field is nullable, and a null value makes
            // every flag write a no-op.
            _configSuccessfulVariable =
                flexSensor.Variables.ExtractCompositeAndPlainVariables().plainVariables.FirstOfType<ISensorVariable>(
                    x => x.Item.GetValue<ConfigSuccessfulVariableFlagMetaData, bool>());
            _delayBeforePowerCycleMs = delayBeforePowerCycleMs;
            // Unlike flexSensor, the sync engine and hooks are stored without a null check.
            _syncEngine = syncEngine;
            _batchWriteProcessHooks = batchWriteProcessHooks;
        }

        public async Task WriteLocallyChangedVariables(StringProgress progress)
        {
            progress.Report("Setting up...");
            await _batchWriteProcessHooks.OnInitializing();
            // The flag is cleared before any write and set only after all writes succeed. If
            // WriteVariables throws, the device keeps the flag false, and the after-download
            // hooks, power cycle, re-read and finish hooks never run.
            WriteConfigSuccessfulFlag(false);

            WriteVariables(progress);
            WriteConfigSuccessfulFlag(true);
            await _batchWriteProcessHooks.OnDownloaded();

            if (_flexSensor.PowerCycleSupported)
            {
                progress.Report("Doing power cycle...");
                // A delay of 0 completes at once, -1 waits forever, and any other negative value
                // makes Task.Delay throw ArgumentOutOfRangeException.
                await Task.Delay(_delayBeforePowerCycleMs);
                await _flexSensor.DoPowerCycle();
            }

            // Runs only after any power cycle has been awaited.
            ReadVariables(progress);

            await _batchWriteProcessHooks.OnFinished();
            progress.Report("Finished");
        }

        private void ReadVariables(StringProgress progress)
        {
            var variables = _flexSensor.Variables.Where(x => x.IsAutoSync()).ToList();
            for (var i = 0; i < variables.Count; i++)
            {
                // The counter starts at 0, so with 5 variables the last message is "4/5". The
                // closing message after the loop marks completion.
                progress.Report($"Reading all variables: {i}/{variables.Count}");
                _syncEngine.ForceUpdate(variables[i]);
            }

            progress.Report("Finished reading all variables.");
        }

        private void WriteConfigSuccessfulFlag(bool value)
        {
            if (_configSuccessfulVariable is null)
            {
                return;
            }

            // The two type checks are independent. For a ulong? flag, true writes 1 and false
            // writes 0. A flag of neither type is still written to the device with its value
            // unchanged.
            if (_configSuccessfulVariable is ISensorVariable<ulong?> uintVariable)
            {
                uintVariable.Value = value ? 1ul : 0;
            }

            if (_configSuccessfulVariable is ISensorVariable<bool?> boolVariable)
            {
                boolVariable.Value = value;
            }

            _configSuccessfulVariable.WriteToDevice();
        }

        private void WriteVariables(StringProgress progress)
        {
            var plainVariables = _flexSensor.Variables.ExtractCompositeAndPlainVariables().plainVariables;

            // Selects plain variables that are LocallyChanged or in Error with an unhandled write
            // error, so failed writes from an earlier batch are retried as well.
            var plainVariablesWithUnhandledWriteErrors = plainVariables
                .Where(v => v.State.Type == VariableState.LocallyChanged || HasUnhandledWriteError(v)).ToList();

            // Variables that are not writable are dropped here without any message. The rest are
            // sorted by ascending DeferredWriteOrderMetaData value, so lower numbers reach the
            // device first.
            var variablesToExecuteWriteOn = plainVariablesWithUnhandledWriteErrors
                .Where(v => v.IsWritable)
                .OrderBy(x => x.Item.GetValue<DeferredWriteOrderMetaData, int>(), OrderByDirection.Ascending).ToList();

            for (var i = 0; i < variablesToExecuteWriteOn.Count; i++)
            {
                progress.Report($"Writing changed variables: {i}/{variablesToExecuteWriteOn.Count}");

                variablesToExecuteWriteOn[i].WriteToDevice();

                // Write twice if error
                if (variablesToExecuteWriteOn[i].State is ErrorVariableState)
                {
                    variablesToExecuteWriteOn[i].WriteToDevice();

                    // Throw if error again
                    if (variablesToExecuteWriteOn[i].State is ErrorVariableState)
                    {
                        throw new Exception($"Failed to write variable {variablesToExecuteWriteOn[i].Id} after retry.");
                    }
                }
            }

            progress.Report("Finished writing changed variables.");
        }

        /// <summary>
        /// True only when the state is Error and the variable also tracks write errors and
        /// reports one; other error causes are not picked up for rewriting.
        /// </summary>
        private static bool HasUnhandledWriteError(ISensorVariable sensorVariable)
        {
            if (sensorVariable.State.Type != VariableState.Error)
            {
                return false;
            }

            // Variables that do not implement ITrackUnhandledWriteError are never counted as
            // having a write error.
            var flexVariable = sensorVariable as ITrackUnhandledWriteError;
            return flexVariable is not null && flexVariable.HasUnhandledWriteError;
        }
    }
}
