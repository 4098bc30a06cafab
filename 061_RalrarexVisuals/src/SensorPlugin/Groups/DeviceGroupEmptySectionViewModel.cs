/*
 * A section with an empty display name, so HasHeader is false.
 */
namespace Ralrarex.Visuals.SensorPlugin.Groups
{
    public class DeviceGroupEmptySectionViewModel : DeviceGroupSectionViewModel
    {
        public DeviceGroupEmptySectionViewModel() : base(string.Empty)
        {
        }
    }
}
