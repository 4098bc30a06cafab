/*
 * Saves and restores which composite nodes of named trees are expanded, keyed by dotted paths of
 * node names. The configuration is loaded once in the constructor and written back only on
 * Dispose. Store and Apply therefore work on the in-memory list in between. Both public methods
 * find or create the TreeViewExpansionState for the tree name, then walk each top-level composite
 * item recursively.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrarex.Common.Configuration;
using Ralrarex.Visuals.UserControls.DeviceTable.Common.ViewModels;

namespace Ralrarex.Visuals.Utils
{
    public class TreeViewExpansionReminder : ITreeViewExpansionReminder, IDisposable
    {
        private readonly IConfigurationService _configuration;
        /// <summary>
        /// The same list instance fetched at construction; Dispose writes this instance back.
        /// </summary>
        private readonly TreeViewExpansionConfiguration _expansionStates;

        public TreeViewExpansionReminder(IConfigurationService configuration)
        {
            _configuration = configuration;
            _expansionStates = _configuration.GetConfig<TreeViewExpansionConfiguration>();
        }

        /// <summary>
        /// Changes made through Store or Apply are persisted only here.
        /// </summary>
        public void Dispose()
        {
            _configuration.SetConfig(_expansionStates);
        }

        public void Apply(string ioddName, IEnumerable<IItemViewModel> collection)
        {
            var items = collection.ToList();
            // Apply also adds an empty state for an unknown tree, and that state is saved on
            // Dispose.
            var state = _expansionStates.FirstOrDefault(e => e.TreeName == ioddName);
            if (state == null)
            {
                state = new TreeViewExpansionState(ioddName);
                _expansionStates.Add(state);
            }

            // Top-level leaf items are skipped, since only composite nodes carry expansion state.
            foreach (var nodeItem in items.OfType<ICompositeItemViewModel>())
            {
                Apply(state, "", nodeItem);
            }
        }

        public void Store(string ioddName, IEnumerable<IItemViewModel> collection)
        {
            var state = _expansionStates.FirstOrDefault(e => e.TreeName == ioddName);
            if (state == null)
            {
                state = new TreeViewExpansionState(ioddName);
                _expansionStates.Add(state);
            }

            foreach (var nodeItem in collection.OfType<ICompositeItemViewModel>())
            {
                Store(state, "", nodeItem);
            }
        }

        private static void Store(TreeViewExpansionState state, string hierarchy,
                                 ICompositeItemViewModel nodeItem)
        {
            // Paths start with a dot: root "A" with child "B" gives ".A" and ".A.B". Siblings with
            // the same name share one entry.
            string fullName = hierarchy + "." + nodeItem.Name;
            state.Store(fullName, nodeItem.IsExpanded);

            foreach (var childNode in nodeItem.Children.OfType<ICompositeItemViewModel>())
            {
                Store(state, fullName, childNode);
            }
        }

        private static void Apply(TreeViewExpansionState state, string hierarchy,
                                  ICompositeItemViewModel nodeItem)
        {
            string fullName = hierarchy + "." + nodeItem.Name;
            // Nodes without a stored entry end up collapsed, because Restore returns false for
            // them.
            nodeItem.IsExpanded = state.Restore(fullName);

            foreach (var childNode in nodeItem.Children.OfType<ICompositeItemViewModel>())
            {
                Apply(state, fullName, childNode);
            }
        }
    }
}
