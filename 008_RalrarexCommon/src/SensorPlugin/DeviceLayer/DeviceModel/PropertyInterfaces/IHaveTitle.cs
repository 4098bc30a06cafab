/*
 * Contract for an item with a settable title string and a separate tooltip text.
 */
namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces
{
    public interface IHaveTitle
    {
        string Title { get; set; }
        string TitleToolTip { get; set; }
    }
}
