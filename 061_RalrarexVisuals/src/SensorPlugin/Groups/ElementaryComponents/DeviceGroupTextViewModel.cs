/*
 * Shows only a fixed description text, with no parameter or value.
 */
namespace Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;

public class DeviceGroupTextViewModel : DeviceGroupComponentBase
{
    public DeviceGroupTextViewModel(string descriptionText)
    {
        DescriptionText = descriptionText;
    }
}
