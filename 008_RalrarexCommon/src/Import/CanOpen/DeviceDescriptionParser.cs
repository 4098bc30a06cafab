/*
 * Turns a description file into a DeviceDescription and back. Parse reads every line into sections
 * keyed by name and links each object section to its sub-object sections. It then hands the fixed
 * sections to their own parsers and builds the three object lists, whose parser also fills one
 * shared object dictionary. Serialize goes the other way: it appends each section's text in a
 * fixed order and writes the file once at the end. The description's type comes only from a .dcf
 * extension, ignoring case.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace Ralrarex.Common.Import.CanOpen;

/// <summary>
/// Reads and writes a device description file (EDS, or DCF by its extension) in the INI form of
/// CiA 306: "[section]" lines, "key=value" lines, comment lines starting with ';'. Section names and keys are not
/// case sensitive.
/// </summary>
public class DeviceDescriptionParser : IDeviceDescriptionParser, IDcfParser
{
    /// <summary>
    /// These are the three list sections, in the order their results are unpacked into
    /// MandatoryObjects, OptionalObjects and ManufacturerObjects.
    /// </summary>
    private static readonly string[] ObjectListNames = { "MandatoryObjects", "OptionalObjects", "ManufacturerObjects" };
    private readonly IDescriptionFileInfoParser _fileInfoParser;
    private readonly IDeviceInfoParser _deviceInfoParser;
    private readonly IObjectSectionParser _objectSectionParser;
    private readonly IEdsObjectParser _edsObjectParser;
    private readonly IDummyUsageParser _dummyUsageParser;
    /// <summary>
    /// Created here, unlike the other section parsers, which come in through the constructor.
    /// </summary>
    private readonly ICommentsParser _commentsParser = new CommentsParser();

    public DeviceDescriptionParser(IDescriptionFileInfoParser fileInfoParser, IDeviceInfoParser deviceInfoParser,
        IObjectSectionParser objectSectionParser, IEdsObjectParser edsObjectParser, IDummyUsageParser dummyUsageParser)
    {
        _fileInfoParser = fileInfoParser;
        _deviceInfoParser = deviceInfoParser;
        _objectSectionParser = objectSectionParser;
        _edsObjectParser = edsObjectParser;
        _dummyUsageParser = dummyUsageParser;
    }

    public IDeviceDescription Parse(string path)
    {
        var sections = ReadSections(path);
        // Sections for which ObjectSectionParser.SectionIndex gives a non-negative value are taken
        // as object sections; only these collect children.
        var objectSections = sections.Values.Where(s => ObjectSectionParser.SectionIndex(s.Name) >= 0).ToList();
        foreach (var objectSection in objectSections)
        {
            // Sub-object sections are found by name prefix, ignoring case, so section 1018
            // collects 1018sub0, 1018sub1 and so on. Any other section whose name starts with the
            // object's name followed by "sub" is collected too.
            objectSection.Children.AddRange(sections.Values.Where(s =>
                s.Name.StartsWith(objectSection.Name + "sub", StringComparison.OrdinalIgnoreCase)));
        }

        var description = new DeviceDescription
        {
            Type = string.Equals(Path.GetExtension(path), ".dcf", StringComparison.OrdinalIgnoreCase)
                ? DeviceDescriptionType.Dcf
                : DeviceDescriptionType.Eds,
            DescriptionFileInfo = _fileInfoParser.Parse(Section(sections, DeviceDescriptionFileInfoKeys.SectionName)),
            DeviceInfo = _deviceInfoParser.Parse(Section(sections, DeviceInfoKeys.SectionName)),
            DummyUsage = _dummyUsageParser.Parse(Section(sections, DummyUsageKeys.SectionName)),
            Comments = _commentsParser.Parse(Section(sections, CommentsKeys.SectionName)),
        };
        var objectDictionary = new Dictionary<int, IEdsObject>();
        // Each list section is wrapped with its own key lines plus every object section, and the
        // same dictionary goes to all three parses. A missing list section gives an empty set of
        // keys, not an error.
        var lists = ObjectListNames.Select(name =>
        {
            var list = new EdsSection(name);
            list.Properties.AddRange(Section(sections, name));
            list.Children.AddRange(objectSections);
            return _objectSectionParser.Parse(list, objectDictionary);
        }).ToArray();
        (description.MandatoryObjects, description.OptionalObjects, description.ManufacturerObjects) = (lists[0], lists[1], lists[2]);
        description.ObjectDictionary = objectDictionary;
        return description;
    }

    public void Serialize(IDeviceDescription deviceDescription, string path)
    {
        var text = new StringBuilder()
            .Append(_fileInfoParser.Serialize(deviceDescription.DescriptionFileInfo))
            .Append(_deviceInfoParser.Serialize(deviceDescription.DeviceInfo));
        // DummyUsage and Comments are optional and skipped when null, while the file info and
        // device info are appended in every case.
        if (deviceDescription.DummyUsage != null)
        {
            text.Append(_dummyUsageParser.Serialize(deviceDescription.DummyUsage));
        }

        if (deviceDescription.Comments != null)
        {
            text.Append(_commentsParser.Serialize(deviceDescription.Comments));
        }

        foreach (var list in new[] { deviceDescription.MandatoryObjects, deviceDescription.OptionalObjects, deviceDescription.ManufacturerObjects }
                     .Where(list => list != null))
        {
            text.Append(_objectSectionParser.Serialize(list));
            foreach (var index in list.Indices)
            {
                // Every index of a list must be a key of ObjectDictionary, or the indexer throws
                // KeyNotFoundException. In that case no file is written, because writing happens
                // only after the whole text is built.
                text.Append(_edsObjectParser.Serialize(deviceDescription.ObjectDictionary[index]));
            }
        }

        File.WriteAllText(path, text.ToString());
    }

    private static Dictionary<string, EdsSection> ReadSections(string path)
    {
        // Names are compared ignoring case, so [FileInfo] and [FILEINFO] are one section, and a
        // repeated section adds its keys to the first one.
        var sections = new Dictionary<string, EdsSection>(StringComparer.OrdinalIgnoreCase);
        EdsSection current = null;
        foreach (var rawLine in File.ReadLines(path))
        {
            var line = rawLine.Trim();
            // The check runs on the trimmed line, so indented comment lines are dropped too. Blank
            // lines and lines without '=' fall through both branches below and are ignored.
            if (line.StartsWith(";"))
            {
                continue;
            }

            if (line.StartsWith("[") && line.EndsWith("]"))
            {
                // The range 1..^1 drops the brackets, and the trim lets "[ 1018 ]" name section
                // 1018.
                var name = line[1..^1].Trim();
                current = sections.TryGetValue(name, out var known) ? known : sections[name] = new EdsSection(name);
            }
            else if (current != null && line.IndexOf('=') is var equals and > 0)
            {
                // equals > 0 skips lines that start with '=', whose key would be empty, and lines
                // before the first header are skipped because current is still null. Only the
                // first '=' splits, so "DefaultValue = a=b" gives key DefaultValue and value
                // "a=b".
                current.Properties.Add(new KeyValuePair<string, string>(line[..equals].Trim(), line[(equals + 1)..].Trim()));
            }
        }

        return sections;
    }

    private static IEnumerable<KeyValuePair<string, string>> Section(Dictionary<string, EdsSection> sections, string name)
    {
        // A missing section yields an empty sequence, so each section parser sees no keys instead
        // of null.
        return sections.TryGetValue(name, out var section) ? section.Properties : Enumerable.Empty<KeyValuePair<string, string>>();
    }
}
