/*
 * Performs a factory reset for sensors whose device model may expose a graph or actual-measure
 * parameter with suspendable updates. It suspends that parameter and stops the model's cyclic
 * updates, sends the reset command, power cycles the sensor after a delay when the sensor supports
 * it, and then forces the sync engine to re-read every sensor variable. The finally block restarts
 * cyclic updates and lifts the suspension even if a step throws. "Finished" is reported only when
 * no step throws.
 */
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.Flex.Devices;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Reset;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Misc;
using Ralrarex.Common.Services.BackgroundTasks;
using MoreLinq;
using System.Threading.Tasks;

namespace Ralrarex.Common.Flex.SensorPlugin.DeviceLayer.DeviceModel.Parameters.FactoryResetHandling
{
    public class CleverLevelResetStrategy : FactoryResetStrategyBase
    {
        private readonly IDeviceModel _deviceModel;
        public CleverLevelResetStrategy(
            IFlexSensor flexSensor, IVariableSyncEngine syncEngine, IDeviceModel deviceModel, int delayBeforePowerCycleMs)
            :base(flexSensor, syncEngine, delayBeforePowerCycleMs)
        {
            _deviceModel = deviceModel;
        }

        public override async Task PerformFactoryReset(StringProgress progress,
                                                            IBasicResetCommand resetCommand)
        {
            progress.Report("Sending reset command...");

            // At most one parameter is suspended: when both parameters exist, the actual-measure
            // one replaces the graph one.
            ICanSuspendUpdate suspendUpdateParameter = null;
            if (_deviceModel.HasParameter<IGraphParameter<long?>>())
            {
                // The 'as' cast leaves null when the graph parameter does not implement
                // ICanSuspendUpdate, and then nothing is suspended.
                suspendUpdateParameter = _deviceModel.GetParameter<IGraphParameter<long?>>() as ICanSuspendUpdate;
            }

            if (_deviceModel.HasParameter<IActualMeasureValueData>())
            {
                suspendUpdateParameter = _deviceModel.GetParameter<IActualMeasureValueData>();
            }

            if (suspendUpdateParameter != null) suspendUpdateParameter.SuspendUpdate = true;

            try
            {
            // Cyclic updates stop before the reset so that polling does not run against the device
            // while it resets.
            _deviceModel.StopCyclicUpdate();
            await resetCommand.SendCommandAsync();

            if (_flexSensor.PowerCycleSupported)
            {
                progress.Report("Doing power cycle...");
                // The device gets time to process the reset before power is cut.
                await Task.Delay(_delayBeforePowerCycleMs);
                await _flexSensor.DoPowerCycle();
            }

            progress.Report("Reading all variables...");
            // Each variable is forced to update, so the model picks up the values left by the
            // reset.
            _flexSensor.Variables.ForEach(x => _syncEngine.ForceUpdate(x));
            }
            finally
            {
            _deviceModel?.StartCyclicUpdate();
            if (suspendUpdateParameter != null) suspendUpdateParameter.SuspendUpdate = false;
            }
            progress.Report("Finished");
        }
    }
}
