/*
 * Stores and applies the expansion of item view models, keyed by an IODD name string.
 */
using System.Collections.Generic;
using Ralrarex.Visuals.UserControls.DeviceTable.Common.ViewModels;

namespace Ralrarex.Visuals.Utils
{
    public interface ITreeViewExpansionReminder
    {
        void Apply(string ioddName, IEnumerable<IItemViewModel> collection);

        void Store(string ioddName, IEnumerable<IItemViewModel> collection);
    }
}
