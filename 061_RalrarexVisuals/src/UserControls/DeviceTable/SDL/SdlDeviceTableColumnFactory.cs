/*
 * Gives SDL device tables the same parameter columns as CANopen tables by forwarding each call to
 * a privately held CanOpenDeviceTableColumnFactory.
 */
using System.Collections.Generic;
using Ralrarex.Common.Devices.DeviceMenu;
using Ralrarex.Visuals.UserControls.DeviceTable.CanOpen;
using Ralrarex.Visuals.UserControls.DeviceTable.Common;
using Ralrarex.Visuals.UserControls.DeviceTable.Common.ViewModels;

namespace Ralrarex.Visuals.UserControls.DeviceTable.SDL
{
    public class SdlDeviceTableColumnFactory : IDeviceTableColumnFactory
    {
        private readonly IDeviceTableColumnFactory _wrapped = new CanOpenDeviceTableColumnFactory();

        public IEnumerable<Column> CreateParameterColumns(MenuTreeType menuTreeType) => _wrapped.CreateParameterColumns(menuTreeType);
    }
}
