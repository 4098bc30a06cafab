using System;
using System.Collections.Generic;
using Ralrarex.Common.Import.IoLink.DataItem;

namespace Ralrarex.Common.Import.IoLink
{
    /// <summary>
    /// Data types of a description file by id, each built on first use.
    /// </summary>
    public class LazyDataTypeCollection
    {
        private static readonly Lazy<DataItemBase> Missing = new Lazy<DataItemBase>(() => null);
        private readonly Dictionary<string, Lazy<DataItemBase>> _dataTypes = new Dictionary<string, Lazy<DataItemBase>>();

        /// <summary>
        /// A later type with the same id replaces the earlier one.
        /// </summary>
        public void Add(string id, Lazy<DataItemBase> dataType)
        {
            _dataTypes[id] = dataType;
        }

        /// <summary>
        /// For an unknown id the returned value is null.
        /// </summary>
        public Lazy<DataItemBase> Get(string id)
        {
            return id != null && _dataTypes.TryGetValue(id, out var dataType) ? dataType : Missing;
        }
    }
}
