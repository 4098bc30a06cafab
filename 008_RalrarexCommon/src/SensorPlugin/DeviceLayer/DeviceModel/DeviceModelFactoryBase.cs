/*
 * Base for factories that turn an IO-Link sensor into a device model. A derived class supplies
 * only GetTypeOfDeviceModel, which maps a sensor to a concrete model type or to null. IsForSensor,
 * CanCreateDeviceModel and CreateDeviceModel all go through that mapping, so they agree on which
 * sensors a factory handles. CreateDeviceModel builds the model by reflection and hands it the
 * sensor, the variable sync manager, the command factory and a new builder container made from the
 * injected builders and notification service. Each dependency is checked for null at construction.
 */
using System;
using System.Collections.Generic;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.Notifications;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Builder;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel
{
    public abstract class DeviceModelFactoryBase : IDeviceModelFactory
    {
        private readonly IEnumerable<IDeviceCommandBuilder> _commandBuilders;
        private readonly IEnumerable<IDeviceParameterBuilder> _parameterBuilders;
        private readonly IEnumerable<IDeviceSignalBuilder> _signalBuilders;
        private readonly INotificationService _notificationService;

        protected readonly IDeviceCommandFactory DeviceCommandFactory;
        protected readonly IVariableSyncManager VariableSyncManager;

        protected DeviceModelFactoryBase(IEnumerable<IDeviceParameterBuilder> parameterBuilders, IEnumerable<IDeviceCommandBuilder> commandBuilders,
                                 IEnumerable<IDeviceSignalBuilder> signalBuilders, INotificationService notificationService, 
                                 IVariableSyncManager variableSyncManager, IDeviceCommandFactory deviceCommandFactory)
        {
            _parameterBuilders = parameterBuilders ?? throw new ArgumentNullException(nameof(parameterBuilders));
            _commandBuilders = commandBuilders ?? throw new ArgumentNullException(nameof(commandBuilders));
            _signalBuilders = signalBuilders ?? throw new ArgumentNullException(nameof(signalBuilders));
            _notificationService = notificationService ?? throw new ArgumentNullException(nameof(notificationService));
            VariableSyncManager = variableSyncManager ?? throw new ArgumentNullException(nameof(variableSyncManager));
            DeviceCommandFactory = deviceCommandFactory ?? throw new ArgumentNullException(nameof(deviceCommandFactory));
        }

        public bool IsForSensor(IIoLinkSensor sensor)
        {
            return GetTypeOfDeviceModel(sensor) != null;
        }

        public bool CanCreateDeviceModel<TDeviceModel>(IIoLinkSensor sensor)
        {
            var type = typeof(TDeviceModel);
            var deviceModelType = GetTypeOfDeviceModel(sensor);
            // IsAssignableFrom returns false for a null type, so a sensor this factory does not
            // handle gives false rather than an exception.
            return type.IsAssignableFrom(deviceModelType);
        }

        public IDeviceModel CreateDeviceModel(IIoLinkSensor sensor)
        {
            var modelType = GetTypeOfDeviceModel(sensor);
            // The model type needs a public constructor that takes these four arguments in this
            // order, or Activator.CreateInstance throws. A created object that is not an
            // IDeviceModel comes back as null from the as cast.
            return modelType != null
                ? Activator.CreateInstance(modelType, sensor, VariableSyncManager, DeviceCommandFactory, CreateBuilderContainer()) as IDeviceModel
                : null;
        }

        /// <summary>
        /// Each call creates a new container, so every model gets its own container over the same
        /// builder collections.
        /// </summary>
        protected IBuilderContainer CreateBuilderContainer()
        {
            return new BuilderContainer(_parameterBuilders, _commandBuilders, _signalBuilders, _notificationService);
        }

        /// <summary>
        /// Return null for a sensor the factory does not handle; every public member treats null as
        /// not responsible.
        /// </summary>
        protected abstract Type GetTypeOfDeviceModel(IIoLinkSensor sensor);
    }
}
