/*
 * A section whose title is string.Empty, passed to the section base constructor.
 */
namespace Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;

public class DeviceGroupEmptySectionViewModel : DeviceGroupSectionViewModel
{
    public DeviceGroupEmptySectionViewModel() : base(string.Empty)
    {
    }
}
