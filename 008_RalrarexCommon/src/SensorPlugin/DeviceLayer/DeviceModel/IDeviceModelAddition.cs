/*
 * Extension to a device model: it receives its model through AssignDeviceModel and has separate
 * hooks to attach signals, histogram parameter sets, bin intervals, parameters, commands and
 * parameter collections.
 */
namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;

public interface IDeviceModelAddition
{
    void AssignDeviceModel(IDeviceModel deviceModel);

    void AttachSignals();
    void AttachHistogramParameterSets();
    void AttachHistogramBinIntervals();
    void AttachParameters();

    void AttachCommands();

    void AttachParameterCollections();
}
