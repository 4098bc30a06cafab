/*
 * Reads DummyUsage section key-value pairs into a DummyUsage and writes it back as text.
 */
using System.Collections.Generic;

namespace Ralrarex.Common.Import.CanOpen
{
    public interface IDummyUsageParser
    {
        DummyUsage Parse(IEnumerable<KeyValuePair<string, string>> edsSectionProperties);
        string Serialize(DummyUsage dummyUsage);
    }
}
