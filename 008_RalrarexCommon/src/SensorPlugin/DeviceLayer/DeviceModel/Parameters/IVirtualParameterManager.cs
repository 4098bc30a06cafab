/*
 * Stores and reads typed values keyed by a sensor id and a variable id.
 */
namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;

public interface IVirtualParameterManager
{
    void SetParameter<T>(string sensorId, string variableId, T value);
    T GetParameter<T>(string sensorId, string variableId);
}
