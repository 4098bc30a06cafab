/*
 * Creates a value editor for a sensor variable from a scaling handler, an access level and an
 * optional display format. The scaling handler itself comes from a menu item.
 */
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.Import.DataItem;
using Ralrarex.Visuals.UserControls.IoLink.ViewModels.Editors;

namespace Ralrarex.Visuals.UserControls.IoLink.ViewModels
{
    public interface IValueEditorFactory
    {
        ValueViewModel Create(ISensorVariable variable, ScalingHandler scalingHandler, Access access, string? displayFormat = null);
        ScalingHandler CreateScalingHandler(Common.Devices.DeviceMenu.IMenuItem menuItem);
    }
}
