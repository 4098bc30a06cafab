/*
 * Contract for an item with a settable numeric range from MinValue to MaxValue; it declares no
 * change event.
 */
namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces
{
    public interface IHaveRangeLimit
    {
        double MinValue { get; set; }
        double MaxValue { get; set; }
    }
}
