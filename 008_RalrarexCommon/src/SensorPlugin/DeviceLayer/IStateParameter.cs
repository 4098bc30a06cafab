/*
 * Parameter with device states whose value is a read-write long.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;
namespace Ralrarex.Common.SensorPlugin.DeviceLayer
{
    public interface IStateParameter : IParameterWithDeviceStates
    {
        long Value { get; set; }
    }
}
