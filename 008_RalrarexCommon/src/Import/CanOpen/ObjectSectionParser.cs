using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Ralrarex.Common.Import.CanOpen;

/// <summary>
/// Reads and writes an object list section ("[MandatoryObjects]": the number of objects and one
/// numbered key per object index). Parsing reads each listed object from its section and its
/// sub-objects from theirs, which the list section holds as its children.
/// </summary>
public class ObjectSectionParser : IObjectSectionParser
{
    private const string SupportedObjectsKey = "SupportedObjects";
    private readonly IEdsObjectParser _edsObjectParser;

    public ObjectSectionParser(IEdsObjectParser edsObjectParser)
    {
        _edsObjectParser = edsObjectParser;
    }

    public IObjectSection Parse(EdsSection edsSection, Dictionary<int, IEdsObject> objectDictionary)
    {
        var indices = new List<int>();
        var count = edsSection.Properties.FindUInt(SupportedObjectsKey);
        for (var entry = 1; entry <= count; entry++)
        {
            if (!EdsValues.TryParseInteger(edsSection.Properties.Find(entry.ToString(CultureInfo.InvariantCulture)), out var index))
            {
                continue;
            }

            var objectSection = edsSection.Children.FirstOrDefault(s => SectionIndex(s.Name) == index);
            if (objectSection == null)
            {
                continue;
            }

            var edsObject = _edsObjectParser.ParseObject((int)index, objectSection.Properties);
            foreach (var subSection in objectSection.Children)
            {
                var subIndex = int.Parse(subSection.Name[(subSection.Name.IndexOf("sub", StringComparison.OrdinalIgnoreCase) + 3)..],
                    NumberStyles.HexNumber, CultureInfo.InvariantCulture);
                edsObject.AddItem(_edsObjectParser.ParseSubObject(edsObject, subIndex, subSection.Properties));
            }

            objectDictionary[(int)index] = edsObject;
            indices.Add((int)index);
        }

        return new ObjectSection(edsSection.Name, indices);
    }

    public string Serialize(IObjectSection objectSection)
    {
        return EdsValues.WriteSection(objectSection.Name, objectSection.Indices
            .Select((index, i) => ((i + 1).ToString(CultureInfo.InvariantCulture), (object)$"0x{index:X4}"))
            .Prepend((SupportedObjectsKey, objectSection.Indices.Count)).ToArray());
    }

    /// <summary>
    /// The index an object section ("1018") is named after; -1 for any other section.
    /// </summary>
    public static int SectionIndex(string sectionName)
    {
        return sectionName.Length == 4 && int.TryParse(sectionName, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out var index)
            ? index
            : -1;
    }
}
