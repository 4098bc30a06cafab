/*
 * Creates value editor view models for a sensor variable from a scaling handler, an access level
 * and any number of display formats. CreateScalingHandler derives that handler from a menu item,
 * so callers can build it first.
 */
using Ralrarex.Common.Devices.DeviceMenu;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.Import.DataItem;
using Ralrarex.Common.MetaData;
using Ralrarex.Visuals.UserControls.DeviceTable.Common.Editors;

namespace Ralrarex.Visuals.UserControls.DeviceTable.Common
{
    public interface IValueEditorFactory
    {
        ValueViewModel Create(ISensorVariable variable,
                              ScalingHandler scalingHandler,
                              Access access,
                              params DisplayFormat[] displayFormats);

        ScalingHandler CreateScalingHandler(IMenuItem menuItem);
    }
}
