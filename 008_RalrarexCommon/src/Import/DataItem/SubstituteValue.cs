using Ralrarex.Common.Import.IoLink.DataItem;

namespace Ralrarex.Common.Import.DataItem
{
    /// <summary>
    /// A raw value shown by a name instead, e.g. 0 "Off".
    /// </summary>
    public class SubstituteValue : SingleValueBase
    {
        public SubstituteValue(object value, string name) : base(value, name)
        {
        }
    }
}
