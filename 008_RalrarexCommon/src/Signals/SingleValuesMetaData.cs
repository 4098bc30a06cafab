using System.Collections.Generic;
using Ralrarex.Common.Import.DataItem;
using Ralrarex.Common.MetaData;

namespace Ralrarex.Common.Signals
{
    /// <summary>
    /// The named single values of an item, e.g. 0 "Off" and 1 "On"; the same list as the
    /// substitute values, under the name the device descriptions use.
    /// </summary>
    public class SingleValuesMetaData : SubstituteValuesMetaData, IMetaData<ICollection<SubstituteValue>>
    {
        public SingleValuesMetaData(IEnumerable<SubstituteValue> values) : base(values)
        {
        }

        public ICollection<SubstituteValue> Value => Values;
    }
}
