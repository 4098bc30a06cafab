/*
 * Turns one device menu item into IODD items under a given parent, and can optionally supply an
 * optimized record-read task function.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Ralrarex.Common.Devices.DeviceMenu;

namespace Ralrarex.Visuals.UserControls.IoLink.ViewModels
{
    public interface IIoddItemFactory
    {
        IEnumerable<IIoddItem> Create(IMenuItem menuItem, IIoddItem parent);
        bool TryCreateOptimizedRecordRead(IMenuItem menuItem, out Func<Task>? optimizedRecordReadFunc);
    }
}
