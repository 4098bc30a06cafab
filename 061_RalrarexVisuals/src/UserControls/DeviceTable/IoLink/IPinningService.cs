/*
 * Keyed by an Iodd, returns a nullable pinning context, stores state for that Iodd, and applies
 * pinning to given item view models.
 */
using System.Collections.Generic;
using Ralrarex.Common.Import.IoLink;
using Ralrarex.Visuals.UserControls.DeviceTable.Common;
using Ralrarex.Visuals.UserControls.DeviceTable.Common.ViewModels;

namespace Ralrarex.Visuals.UserControls.DeviceTable.IoLink
{
    public interface IPinningService
    {
        IPinningContext? GetContext(Iodd iodd);

        void Store(Iodd iodd);

        void ApplyPinning(Iodd iodd, IEnumerable<IItemViewModel> items);
    }
}
