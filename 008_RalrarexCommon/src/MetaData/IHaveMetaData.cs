/*
 * Exposes a mutable collection of metadata entries.
 */
using System.Collections.Generic;

namespace Ralrarex.Common.MetaData
{
    public interface IHaveMetaData
    {
        ICollection<IMetaData> MetaData { get; }
    }
}
