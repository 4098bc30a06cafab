using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.DataSources
{
    /// <summary>
    /// Node in the source tree offered for tile assignment. Parent, Root and Branch are settable,
    /// so whoever builds the tree must keep them consistent with Children. IsActive decides whether
    /// a tile may use the source and drives the remapping of inactive sources.
    /// </summary>
    public interface ITileContentSource : INotifyPropertyChanged
    {
        #region Properties

        /// <summary>
        ///     Unique Id for this data source.
        /// </summary>
        string Id { get; }

        /// <summary>
        ///     The Name of this data source.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// The FullName of this data quelle. 
        /// </summary>
        string FullName { get; }

        /// <summary>
        ///     A Description for this data source.
        /// </summary>
        string Description { get; }

        /// <summary>
        ///     Every date source declares the type of its data.
        /// </summary>
        Type ValueType { get; }

        /// <summary>
        ///     Which tree branch holds this data source.
        /// </summary>
        string Branch { get; set; }

        /// <summary>
        /// Whether or not the source should be assignable to a data-tile in the dashboard.
        /// To Force an assignable source from code use <see cref="IParameterContentSource"/>.
        /// For sources which should be forced to IsActive = false, override create a method with proper annotation for
        /// <see cref="Dashboard.DataSources.Mapping.IoddParameterContentSourceCollectionMapper.Map(System.Collections.Generic.IList{Ralrarex.Plugins.AddOns.Connectivity.Dashboard.DataSources.ITileContentSource}, IParameterContentSource, IParameterContentSource, string, bool)"/>
        /// </summary>
        bool IsActive { get; set; }

        /// <summary>
        /// Whether or not sensor the source belongs to is connected to the network.
        /// </summary>
        bool IsOnline { get; }

        /// <summary>
        ///     Contains a list of child sources or an empty list, if there are no childs.
        /// </summary>
        IList<ITileContentSource> Children { get; }

        /// <summary>
        ///     If this source is a child then this property holds its parent element.
        /// </summary>
        ITileContentSource Parent { get; set; }

        /// <summary>
        /// Reference to the source at the root of the current Tree branch.
        /// </summary>
        ITileContentSource Root { get; set; }
        #endregion

        /// <summary>
        /// Collects the sources at the ends of this subtree, the nodes without children.
        /// </summary>
        IEnumerable<ITileContentSource> GetLeaves();
    }
}
