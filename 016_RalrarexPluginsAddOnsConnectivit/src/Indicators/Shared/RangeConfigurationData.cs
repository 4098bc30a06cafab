/*
 * Persisted form of a range configuration: the selected mode text and the range editor's data.
 */
using Ralrarex.Common.Persistance;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.Shared
{
    public class RangeConfigurationData : PersistentData
    {
        public RangeEditorBaseData RangeEditor;
        public string RangeMode;
    }
}
