/*
 * Persisted list of range items shared by all range editor data types.
 */
using Ralrarex.Common.Persistance;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.Shared
{
    public class RangeEditorBaseData : PersistentData
    {
        public RangeItemConfigurationData[] Ranges { get; set; }
    }
}
