/*
 * Menu node with identity, metadata and children, tagged by item type and a settable special
 * behavior.
 */
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.MetaData;

namespace Ralrarex.Common.Devices.DeviceMenu;

public interface IMenuItem : IIdentity, IHaveMetaData, IComposeTreeStructure<IMenuItem>
{
    MenuItemType Type { get; }
    SpecialBehavior SpecialBehavior { get; set; }
}
