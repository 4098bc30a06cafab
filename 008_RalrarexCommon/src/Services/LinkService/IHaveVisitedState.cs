/*
 * Contract for an item with an address, a settable visited flag and a VisitedChanged event.
 */
using System;

namespace Ralrarex.Common.Services.LinkService
{
    public interface IHaveVisitedState
    {
        event EventHandler VisitedChanged;

        bool WasVisited { get; set; }
        Uri Address { get; }
    }
}
