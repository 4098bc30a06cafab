using System;

namespace Ralrarex.Common.Interfaces
{
    /// <summary>
    /// A tab item that can ask its tab bar to select it; the sender of SelectionRequested is the tab
    /// item.
    /// </summary>
    public interface ICanRequestSelection
    {
        event EventHandler SelectionRequested;
    }
}
