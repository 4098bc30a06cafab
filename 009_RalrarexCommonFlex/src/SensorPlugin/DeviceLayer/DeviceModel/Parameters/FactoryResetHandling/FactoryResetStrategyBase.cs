/*
 * Holds the sensor, sync engine and power-cycle delay that concrete factory reset strategies
 * share. Its default reset does not touch the device and only reports that a factory reset is not
 * available, so subclasses override it to do real work.
 */
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.Flex.Devices;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Reset;
using Ralrarex.Common.Services.BackgroundTasks;
using System;
using System.Threading.Tasks;

namespace Ralrarex.Common.Flex.SensorPlugin.DeviceLayer.DeviceModel.Parameters.FactoryResetHandling
{
    public abstract class FactoryResetStrategyBase : IFactoryResetStrategy
    {
        protected readonly int _delayBeforePowerCycleMs;
        protected readonly IFlexSensor _flexSensor;
        protected readonly IVariableSyncEngine _syncEngine;

        protected FactoryResetStrategyBase(
            IFlexSensor flexSensor, IVariableSyncEngine syncEngine, int delayBeforePowerCycleMs)
        {
            // A null sensor fails at construction, but the sync engine is stored unchecked and may
            // be null.
            _flexSensor = flexSensor ?? throw new ArgumentNullException(nameof( flexSensor ));
            _delayBeforePowerCycleMs = delayBeforePowerCycleMs;
            _syncEngine = syncEngine;
        }

        /// <summary>
        /// Marked async but awaits nothing, so it completes at once after one progress report.
        /// </summary>
        public virtual async Task PerformFactoryReset(StringProgress progress, IBasicResetCommand resetCommand)
        {
            progress.Report($"Factory reset not available");
        }
    }
}
