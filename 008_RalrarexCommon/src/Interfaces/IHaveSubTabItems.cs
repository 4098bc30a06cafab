/*
 * Sequence of sub tab items plus a settable selected one.
 */
using System.Collections.Generic;

namespace Ralrarex.Common.Interfaces
{
    public interface IHaveSubTabItems
    {
        ITabItem SelectedSubTabItem { get; set; }

        IEnumerable<ITabItem> SubTabItems { get; }
    }
}
