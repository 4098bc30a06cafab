using System.Collections.Generic;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Visuals.UserControls.ViewModels;

namespace Ralrarex.Visuals.Utils
{
    /// <summary>
    /// This class manages the context (selected Device + selected Doc) that the user sees.
    /// </summary>
    public interface IContextManager
    {
        IEnumerable<IGroupContentViewModel> GroupsInContext { get; }

        /// <summary>
        /// Docs for the current device and doc selection.
        /// </summary>
        List<IDocViewModel> DocsInContext { get; }
        
        void SetDocContext(TabBarViewModel activeTabBar);

        /// <summary>
        /// Changing the container changes which groups are in context.
        /// </summary>
        public void SetCurrentItemModelContainer(IItemModelContainer itemModelContainer);
    }
}
