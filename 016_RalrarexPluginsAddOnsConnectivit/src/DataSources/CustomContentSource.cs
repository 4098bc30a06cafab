/*
 * A content source whose name, id, value type and optional default value all come from constructor
 * arguments and are fixed once it is built.
 */
using System;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.DataSources
{
    public class CustomContentSource : TileContentSourceBase, ICustomContentSource
    {
        public CustomContentSource(string name,
                                   string id,
                                   Type valueType,
                                   object defaultValue = null) : base()
        {
            Name = name;
            Id = id;
            ValueType = valueType;
            DefaultValue = defaultValue;
        }
        
        /// <summary>
        /// Null when the caller passed no default.
        /// </summary>
        public object DefaultValue { get; }
    }
}
