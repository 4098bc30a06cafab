/*
 * Contract exposing a single write option: a settable flag named WriteUnchangedValues.
 */
namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces
{
    public interface IHaveWriteOptions
    {
        bool WriteUnchangedValues { get; set; }
    }
}
