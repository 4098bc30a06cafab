using System;
using System.ComponentModel;
using Ralrarex.Common.Devices;
using Ralrarex.Common.PluginInterfaces.Texts;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ValueChangeHandling;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;

/// <summary>
/// Represents a model of the device's communication mechanisms, parameters and signals, allowing typed access to
/// values and performing basic value change notification and validation operations.
/// </summary>
public interface IDeviceModel : IDisposable, ISyncable, IUseSyncEngine,
    INotifyPropertyChanged, IParameterContainer, ICommandContainer, ISignalContainer, IHistogramParameterSetContainer, 
    IHistogramBinIntervalsContainer, IServiceContainer
{
    /// <summary>
    /// Identity of the sensor this model was built for.
    /// </summary>
    IIdentity SensorIdentity { get; }

    /// <summary>
    /// Must run before the model is used.
    /// </summary>
    void Initialize();

    /// <summary>
    /// The result after sensor validation.
    /// </summary>
    SensorValidationResult SensorValidationResult { get; set; }

    /// <summary>
    /// Receives parameter value changes of this model.
    /// </summary>
    IParameterValueChangeHandler ParameterValueChangeHandler { get; }

    /// <summary>
    /// Adds device model addition on initialize of device model.
    /// </summary>
    /// <typeparam name="T">Specific device model addition type like IAppSpecificDeviceModelAddition</typeparam>
    /// <returns>true if DeviceModelAddition must use.</returns>
    bool HasAddition<T>()
        where T : IDeviceModelAddition;

    /// <summary>
    /// True when the model has built a parameter of this type.
    /// </summary>
    bool HasParameter<T>() where T : Parameters.IDeviceParameter;

    /// <summary>
    /// Check that the sensor has an allowed firmware version and only supports one port.
    /// </summary>
    bool CheckValidation(ISensor sensor, out string validationMessage);
}
