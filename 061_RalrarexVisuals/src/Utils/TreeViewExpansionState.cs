/*
 * Holds one tree's expansion flags keyed by node path; TreeViewExpansionReminder finds instances
 * by TreeName.
 */
using System.Collections.Generic;

namespace Ralrarex.Visuals.Utils
{
    public class TreeViewExpansionState
    {
        /// <summary>
        /// Leaves TreeName null, so it can be set after construction.
        /// </summary>
        public TreeViewExpansionState()
        {
        }

        public TreeViewExpansionState(string treeName)
        {
            TreeName = treeName;
        }

        public string TreeName { get; set; }

        /// <summary>
        /// The reference is get-only, but its contents change through Store.
        /// </summary>
        public Dictionary<string, bool> States { get; } = new Dictionary<string, bool>();

        /// <summary>
        /// Inserts a new path, or overwrites the flag of a path already stored.
        /// </summary>
        public void Store(string name, bool state)
        {
            if (States.ContainsKey(name))
            {
                States[name] = state;
            }
            else
            {
                States.Add(name, state);
            }
        }

        /// <summary>
        /// A path never stored returns false, the same as a stored false.
        /// </summary>
        public bool Restore(string name)
        {
            return States.ContainsKey(name) && States[name];
        }
    }
}
