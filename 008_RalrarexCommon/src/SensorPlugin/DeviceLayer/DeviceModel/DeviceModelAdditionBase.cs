namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;

/// <summary>
/// Base of the additions a device model creates in CreateModelAdditions. The model assigns itself
/// first, then calls each Attach* method right after its own, so an addition attaches its items
/// into the model's containers.
/// </summary>
public abstract class DeviceModelAdditionBase : IDeviceModelAddition
{
    #region properties

    /// <summary>
    /// The model this addition was assigned to; typed as DeviceModelBase so attaching returns the
    /// builders the extension methods take.
    /// </summary>
    protected DeviceModelBase DeviceModel { get; private set; }

    #endregion

    #region methods

    public void AssignDeviceModel(IDeviceModel deviceModel) => DeviceModel = (DeviceModelBase) deviceModel;

    protected T GetTypedDeviceModel<T>() where T : class => DeviceModel as T;

    /// <summary>
    /// Attaches the parameter to the assigned model (plugin 056's additions call it so).
    /// </summary>
    protected Parameters.Builders.IDeviceParameterBuilder AttachParameter<T>() where T : Parameters.IDeviceParameter => DeviceModel.AttachParameter<T>();

    public virtual void AttachSignals() { }

    public virtual void AttachHistogramParameterSets() { }

    public virtual void AttachHistogramBinIntervals() { }

    public virtual void AttachParameters() { }

    public virtual void AttachCommands() { }

    public virtual void AttachParameterCollections() { }

    #endregion
}
