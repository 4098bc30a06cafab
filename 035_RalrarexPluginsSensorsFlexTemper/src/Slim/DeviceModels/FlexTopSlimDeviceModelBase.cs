/*
 * Supplies the shared base for the slim device models. It attaches the unit, serial number, tag
 * and production-date parameters and registers DeviceMeasurementService. It also builds the
 * parameter value-change handler that batch writes use. The injected factory creates that handler
 * with hooks that stop cyclic measurement updates for a download and restore them when it
 * finishes.
 */
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.Flex.Devices;
using Ralrarex.Common.Flex.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ValueChangeHandling;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ValueChangeHandling;
using Ralrarex.Plugins.Sensors.Flex.Temperature.Slim.DeviceModels.Parameters;
using System.Threading;

namespace Ralrarex.Plugins.Sensors.Flex.Temperature.Slim.DeviceModels
{
    public class FlexTopSlimDeviceModelBase : DeviceModelBase
    {
        private readonly IFlexParameterValueChangeHandlerFactory _flexParameterValueChangeHandlerFactory;
        /// <summary>
        /// Set to true by an initialization hook and back to false by the after-download hook, so
        /// derived models can tell that a batch write's download is under way.
        /// </summary>
        protected bool _downloadInProcess;

        public FlexTopSlimDeviceModelBase(ISensor sensor, IVariableSyncManager variableSyncManager, IDeviceCommandFactory deviceCommandFactory,
            IBuilderContainer builderContainer, IFlexParameterValueChangeHandlerFactory flexParameterValueChangeHandlerFactory) :
            base(sensor, variableSyncManager, deviceCommandFactory, builderContainer)
        {
            _flexParameterValueChangeHandlerFactory = flexParameterValueChangeHandlerFactory;
        }

        protected override IParameterValueChangeHandler CreateParameterValueChangeHandler(ISensor sensor, IVariableSyncEngine syncEngine)
        {
            // Wraps the DeviceMeasurementService that AttachServices registers. The same handler
            // instance is used by both the stop hook and the restore hook below.
            var measurementHandler = new SuspendMeasurementHandler(GetService<DeviceMeasurementService>());

            var batchWriteProcessHooks = new BatchWriteProcessHooks();
            batchWriteProcessHooks.AddInitializationTask(() => { return measurementHandler.StopCyclicUpdate(CancellationToken.None); });
            batchWriteProcessHooks.AddInitializationAction(() => { _downloadInProcess = true; });
            // Cyclic updates are stopped in two places, through the measurement handler and
            // through the model's own StopCyclicUpdate. The finishing hooks reverse each of them.
            batchWriteProcessHooks.AddInitializationAction(StopCyclicUpdate);
            batchWriteProcessHooks.AddAfterDownloadAction(() => { _downloadInProcess = false; });
            batchWriteProcessHooks.AddFinishingTask(() => { return measurementHandler.RestoreCyclicUpdate(CancellationToken.None); });
            batchWriteProcessHooks.AddFinishingAction(StartCyclicUpdate);
            // Because of the as-cast, a sensor that is not an IFlexSensor reaches the factory as
            // null.
            return _flexParameterValueChangeHandlerFactory.Create(sensor as IFlexSensor, syncEngine, batchWriteProcessHooks);
        }

        protected override void AttachParameters()
        {
            AttachParameter<TemperatureUnitVirtualParameter>();
            AttachParameter<SerialNumberParameter>();
            AttachParameter<TagParameter>();
            AttachParameter<YearParameter>();
            AttachParameter<MonthParameter>();
            AttachParameter<DayParameter>();
            AttachParameter<ProductionDateCalculatedParameter>();
        }

        protected override void AttachServices()
        {
            base.AttachServices();
            AttachService<DeviceMeasurementService>();
        }
    }
}
