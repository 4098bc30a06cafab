using System;

namespace Ralrarex.Common.Services.Names
{
    /// <summary>
    /// Tells that the item with this id (a device's unique id) now has this name.
    /// </summary>
    public class RenameEventArgs : EventArgs
    {
        public RenameEventArgs(string id, string name)
        {
            Id = id;
            Name = name;
        }

        public string Id { get; }

        public string Name { get; }
    }
}
