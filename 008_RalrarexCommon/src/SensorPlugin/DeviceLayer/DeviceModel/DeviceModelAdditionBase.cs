using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Histograms;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Histograms.Builder;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;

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
    /// The additions attach into the assigned model as the model itself does.
    /// </summary>
    protected IDeviceParameterBuilder AttachParameter<T>() where T : IDeviceParameter => DeviceModel.AttachParameter<T>();

    protected IDeviceSignalBuilder AttachSignal<T>() where T : IDeviceSignal => DeviceModel.AttachSignal<T>();

    protected IDeviceCommandBuilder AttachCommand<T>() where T : IDeviceCommand => DeviceModel.AttachCommand<T>();

    protected IHistogramParameterSetBuilder AttachHistogramParameterSet<T>() where T : IHistogramParameterSet =>
        DeviceModel.AttachHistogramParameterSet<T>();

    protected T GetParameter<T>() where T : IDeviceParameter => DeviceModel.GetParameter<T>();

    public virtual void AttachSignals() { }

    public virtual void AttachHistogramParameterSets() { }

    public virtual void AttachHistogramBinIntervals() { }

    public virtual void AttachParameters() { }

    public virtual void AttachCommands() { }

    public virtual void AttachParameterCollections() { }

    #endregion
}
