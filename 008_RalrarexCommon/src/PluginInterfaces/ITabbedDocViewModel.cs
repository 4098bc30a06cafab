/*
 * Document view model with sub tabs that also holds a settable sequence of sub documents.
 */
using System.Collections.Generic;
using Ralrarex.Common.Interfaces;

namespace Ralrarex.Common.PluginInterfaces
{
    public interface ITabbedDocViewModel : IHaveSubTabItems, IDocViewModel
    {
        IEnumerable<IDocViewModel> SubDocs { get; set; }
    }
}
