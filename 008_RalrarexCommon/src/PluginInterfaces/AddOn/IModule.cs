using System;
using Ralrarex.Common.Resources;

namespace Ralrarex.Common.PluginInterfaces.AddOn
{
    /// <summary>
    /// Add-on module shown with its own icon and name.
    /// </summary>
    public interface IModule : IDisposable
    {
        /// <summary>
        /// The container for the currently selected item model.
        /// </summary>
        IItemModelContainer CurrentModelContainer
        {
            get; set;
        }

        IconSource ModuleIcon { get; }
        string ModuleDisplayName { get; }

        /// <summary>
        /// Module ids must be unique, for example: the annotated namespace of the site
        /// </summary>
        string ModuleId { get; }

        /// <summary>
        /// Modules are ordered by SortingIndex.
        /// </summary>
        int SortingIndex { get; }

        bool IsEssentialModule { get; }

        /// <summary>
        /// OnInitialize, OnInitialized and OnInitializeItemSelector are separate setup hooks.
        /// </summary>
        void OnInitialized();
        void OnInitialize();
        void OnInitializeItemSelector();
    }
}
