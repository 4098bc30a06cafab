/*
 * Gives access to a collection of IMetaData entries on the implementing object.
 */
using System.Collections.Generic;
using Ralrarex.Common.MetaData;

namespace Ralrarex.Common.Signals
{
    public interface IHaveMetaData
    {
        ICollection<IMetaData> MetaData { get; }
    }
}
