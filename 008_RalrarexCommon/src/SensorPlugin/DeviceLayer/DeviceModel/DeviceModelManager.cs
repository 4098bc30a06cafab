using System;
using System.Collections.Generic;
using System.Linq;
using Autofac;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;

/// <summary>
/// Keeps one device model per sensor. The plugins' type providers name the model type; the model
/// is created and initialized on the first request and disposed when its sensor is disposed.
/// </summary>
public class DeviceModelManager : IDeviceModelManager
{
    #region fields

    private readonly IEnumerable<IDeviceModelTypeProvider> _typeProviders;
    private readonly IVariableSyncManager _variableSyncManager;
    private readonly IDeviceCommandFactory _deviceCommandFactory;
    private readonly IBuilderContainerFactory _builderContainerFactory;
    private readonly IComponentContext _componentContext;
    private readonly Dictionary<ISensor, IDeviceModel> _deviceModels = new();
    private readonly object _lock = new();

    #endregion

    #region constructors

    public DeviceModelManager(IEnumerable<IDeviceModelTypeProvider> typeProviders, IVariableSyncManager variableSyncManager,
        IDeviceCommandFactory deviceCommandFactory, IBuilderContainerFactory builderContainerFactory,
        IComponentContext componentContext = null)
    {
        _componentContext = componentContext;
        _typeProviders = typeProviders;
        _variableSyncManager = variableSyncManager;
        _deviceCommandFactory = deviceCommandFactory;
        _builderContainerFactory = builderContainerFactory;
    }

    #endregion

    #region methods

    public bool ExistsDeviceModelFor<TDeviceModel>(ISensor sensor) where TDeviceModel : IDeviceModel =>
        GetDeviceModelTypes(sensor).Any(typeof(TDeviceModel).IsAssignableFrom);

    /// <summary>
    /// Null when no provider knows the sensor; several model types for one sensor throw.
    /// </summary>
    public IDeviceModel GetDeviceModelFor(ISensor sensor)
    {
        lock (_lock)
        {
            if (_deviceModels.TryGetValue(sensor, out var deviceModel))
            {
                return deviceModel;
            }

            var deviceModels = GetDeviceModelTypes(sensor).Select(type => CreateDeviceModel(type, sensor)).ToList();
            if (deviceModels.Count > 1)
            {
                throw new MoreThanOneDeviceModelException(deviceModels, (sensor as IIoLinkSensor)?.DeviceId ?? 0);
            }

            deviceModel = deviceModels.SingleOrDefault();
            if (deviceModel == null)
            {
                return null;
            }

            deviceModel.Initialize();
            _deviceModels.Add(sensor, deviceModel);
            sensor.SensorDisposingEvent += Sensor_SensorDisposingEvent;
            return deviceModel;
        }
    }

    /// <summary>
    /// A model takes the sensor, the sync manager, the command factory and a builder container; a
    /// model whose constructor asks for more after those (the Flex models' value change handler and
    /// reset strategy factories) gets the rest from the container, where it is registered.
    /// </summary>
    private IDeviceModel CreateDeviceModel(Type type, ISensor sensor)
    {
        var arguments = new object[] { sensor, _variableSyncManager, _deviceCommandFactory, _builderContainerFactory.Create() };
        var constructor = type.GetConstructors()
            .Where(c => c.GetParameters().Length > arguments.Length
                        && c.GetParameters().Zip(arguments).All(x => x.First.ParameterType.IsInstanceOfType(x.Second))
                        && c.GetParameters().Skip(arguments.Length).All(p => _componentContext?.IsRegistered(p.ParameterType) == true))
            .MaxBy(c => c.GetParameters().Length);
        if (constructor == null)
        {
            return (IDeviceModel) Activator.CreateInstance(type, arguments);
        }

        var services = constructor.GetParameters().Skip(arguments.Length).Select(p => _componentContext.Resolve(p.ParameterType));
        return (IDeviceModel) constructor.Invoke(arguments.Concat(services).ToArray());
    }

    private List<Type> GetDeviceModelTypes(ISensor sensor) =>
        _typeProviders.Select(x => x.GetDeviceModelType(sensor)).Where(x => x != null).Distinct().ToList();

    private void Sensor_SensorDisposingEvent(object sender, EventArgs e)
    {
        var sensor = (ISensor) sender;
        sensor.SensorDisposingEvent -= Sensor_SensorDisposingEvent;
        IDeviceModel deviceModel;
        lock (_lock)
        {
            if (!_deviceModels.Remove(sensor, out deviceModel))
            {
                return;
            }
        }

        deviceModel.Dispose();
    }

    #endregion
}
