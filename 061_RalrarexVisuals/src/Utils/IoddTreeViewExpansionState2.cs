/*
 * Holds expanded/collapsed flags in memory, keyed by node name, for one named tree. Nothing in
 * this class persists them, and the tree name is fixed at construction.
 */
using System.Collections.Generic;

namespace Ralrarex.Visuals.Utils
{
    public class IoddTreeViewExpansionState2
    {
        private readonly Dictionary<string, bool> _states = new Dictionary<string, bool>();

        public IoddTreeViewExpansionState2(string ioddName)
        {
            IoddName = ioddName;
        }

        public string IoddName { get; }

        /// <summary>
        /// Inserts the flag for a new name, or overwrites the flag for a name already stored.
        /// </summary>
        public void Store(string name, bool state)
        {
            if (_states.ContainsKey(name))
            {
                _states[name] = state;
            }
            else
            {
                _states.Add(name, state);
            }
        }

        /// <summary>
        /// Returns false for a name that was never stored, so it cannot be told apart from a stored
        /// false.
        /// </summary>
        public bool Restore(string name)
        {
            return _states.ContainsKey(name) && _states[name];
        }
    }
}
