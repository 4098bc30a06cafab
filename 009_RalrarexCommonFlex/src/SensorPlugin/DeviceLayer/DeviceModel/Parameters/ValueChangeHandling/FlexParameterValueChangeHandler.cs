/*
 * Routes each changed parameter value to one of three outcomes. A variable flagged for deferred
 * writing is queued in the deferred handler. Otherwise, if deferred changes are pending and the
 * parameter is not whitelisted, the edit is refused with a warning and the variable is read back
 * from the device. Otherwise it is written at once through the instant-write handler.
 * Pending-change queries, batch writes, reverts and collection-change subscriptions are all
 * forwarded to the deferred handler, which batches writes through a FlexBatchWriteStrategy.
 */
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.Flex.Devices;
using Ralrarex.Common.Notifications;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ValueChangeHandling;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;
using Ralrarex.Common.Services.BackgroundTasks;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Threading.Tasks;

namespace Ralrarex.Common.Flex.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ValueChangeHandling
{
    public class FlexParameterValueChangeHandler : IDeferredParameterValueChangeHandler
    {
        private readonly INotificationService _notificationService;

        private readonly IParameterValueChangeHandler _baseHandler;
        private readonly IDeferredParameterValueChangeHandler _deferredWriteHandler;

        /// <summary>
        /// Matching is by Title, not by reference. The default is empty, so while changes are
        /// pending every non-deferred edit is refused. The list must not be null, because the check
        /// enumerates it.
        /// </summary>
        public IEnumerable<IDeviceParameter> PendingChangesParametersWhiteList { get; set; }
            = new List<IDeviceParameter>();

        /// <summary>
        /// The delay is passed only to the batch write strategy and defaults to 3000 ms.
        /// </summary>
        public FlexParameterValueChangeHandler(
            IFlexSensor flexSensor,
            IVariableSyncEngine syncEngine,
            IBatchWriteProcessHooks batchWriteProcessHooks,
            INotificationService notificationService,
            int delayBeforePowerCycleMs = 3000)
        {
            _notificationService = notificationService;

            // Create base handler (for instant writes)
            _baseHandler = new InstantWriteParameterValueChangeHandler(syncEngine);

            // Create the deferred change
            _deferredWriteHandler = CreateDeferredWriteHandler(flexSensor,
                                                               syncEngine,
                                                               batchWriteProcessHooks,
                                                               delayBeforePowerCycleMs);
        }

        /// <summary>
        /// Subscriptions go straight to the deferred handler, so listeners see changes to its
        /// pending queue.
        /// </summary>
        public event System.EventHandler<NotifyCollectionChangedEventArgs> CollectionChanged
        {
            add => this._deferredWriteHandler.CollectionChanged += value;
            remove => this._deferredWriteHandler.CollectionChanged -= value;
        }

        public IEnumerable<ISensorVariable> PendingChanges => this._deferredWriteHandler.PendingChanges;

        public Task WritePendingChanges(StringProgress progress)
        {
            return _deferredWriteHandler.WritePendingChanges(progress);
        }

        public Task RevertPendingChanges()
        {
            return _deferredWriteHandler.RevertPendingChanges();
        }

        public void HandleChangedValue(IDeviceParameter parameter, ISensorVariable variable)
        {
            // The deferred flag is checked first, so a flagged variable is queued even when other
            // changes are already pending.
            if (variable.Item.GetValue<MetaData.DeferredWriteFlagMetaData, bool>())
            {
                _deferredWriteHandler.HandleChangedValue(parameter, variable);
            }
            else if (_deferredWriteHandler.PendingChanges.Any() && ParameterIsNotWhiteListed(parameter))
            {
                // The final null is the fourth notification argument.
                _notificationService.NotifyWarning($"Can't write {parameter.Title}",
                                                      $"Value can't be changed while there are pending changes.",
                                                      new DisplayOptions(DisplayDuration.For30Seconds),
                                                      null);
                // Reading the variable back from the device replaces the refused value with the
                // device's current one.
                variable.ReadFromDevice();
            }
            else
            {
                _baseHandler.HandleChangedValue(parameter, variable);
            }
        }

        private bool ParameterIsNotWhiteListed(IDeviceParameter parameter)
        {
            // Example: if the whitelist holds a parameter titled "Coefficient a", an edit to any
            // parameter with that title gives false here and is written instantly despite pending
            // changes.
            return !PendingChangesParametersWhiteList
                .Select(x => x.Title)
                .Contains(parameter.Title);
        }

        private IDeferredParameterValueChangeHandler CreateDeferredWriteHandler(
            IFlexSensor flexSensor,
            IVariableSyncEngine syncEngine,
            IBatchWriteProcessHooks batchWriteProcessHooks,
            int delayBeforePowerCycleMs)
        {
            // The batch strategy receives the sensor, sync engine, hooks and delay, which the
            // deferred handler then uses for WritePendingChanges.
            var strategy = new FlexBatchWriteStrategy(flexSensor,
                                                      syncEngine,
                                                      batchWriteProcessHooks,
                                                      delayBeforePowerCycleMs);

            return new DeferredWriteParameterValueChangeHandler(strategy);
        }
    }
}
