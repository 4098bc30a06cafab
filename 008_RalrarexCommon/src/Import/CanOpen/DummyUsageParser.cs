using System;
using System.Collections.Generic;
using System.Linq;
using Ralrarex.Common.Utils;

namespace Ralrarex.Common.Import.CanOpen;

/// <summary>
/// Reads and writes the dummy usage section: one key per dummy type (Dummy0001 ...), 1 where the
/// device lets it be mapped.
/// </summary>
public class DummyUsageParser : IDummyUsageParser
{
    public DummyUsage Parse(IEnumerable<KeyValuePair<string, string>> edsSectionProperties)
    {
        return new DummyUsage
        {
            SupportedTypes = EnumUtils.GetEnumValues<DummyDataTypes>()
                .Where(type => edsSectionProperties.FindBool(Key(type)))
                .Aggregate((DummyDataTypes)0, (all, type) => all | type)
        };
    }

    public string Serialize(DummyUsage dummyUsage)
    {
        return EdsValues.WriteSection(DummyUsageKeys.SectionName, EnumUtils.GetEnumValues<DummyDataTypes>()
            .Select(type => (Key(type), (object)(dummyUsage.SupportedTypes.HasFlag(type) ? 1 : 0))).ToArray());
    }

    private static string Key(Enum type) => EnumUtils.GetCustomAttribute<SerializationKeyAttribute>(type).Key;
}
