/*
 * Exposes a menu tree type that can be read and set.
 */
using Ralrarex.Common.Devices.DeviceMenu;

namespace Ralrarex.Visuals.UserControls.DeviceTable.Common
{
    public interface IHaveMenuTreeType
    {
        public MenuTreeType MenuTreeType { get; set; }
    }
}
