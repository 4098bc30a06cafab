using System;
using System.Collections.Generic;
using Caliburn.Micro;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.DataSources
{
    /// <summary>
    /// The members every tile content source shares: its names, value type, place in the source
    /// tree and whether a tile may use it.
    /// </summary>
    public abstract class TileContentSourceBase : PropertyChangedBase, ITileContentSource
    {
        /// <summary>
        /// Joins the menu names of a source's branch, e.g. "Parameter > Teach".
        /// </summary>
        public const string BranchSeparator = " > ";

        private bool _isActive = true;

        public string Id { get; set; }

        public string Name { get; protected set; }

        public string FullName { get; set; }

        public string Description { get; protected set; }

        public Type ValueType { get; protected set; }

        public string Branch { get; set; }

        public bool IsActive
        {
            get => _isActive;
            set => Set(ref _isActive, value);
        }

        /// <summary>
        /// A source that belongs to no device is always online.
        /// </summary>
        public virtual bool IsOnline => true;

        public IList<ITileContentSource> Children { get; } = new List<ITileContentSource>();

        public ITileContentSource Parent { get; set; }

        public ITileContentSource Root { get; set; }

        public IEnumerable<ITileContentSource> GetLeaves()
        {
            return this.GetLeaves<ITileContentSource>(source => source.Children);
        }

        public override string ToString()
        {
            return FullName ?? Name;
        }
    }
}
