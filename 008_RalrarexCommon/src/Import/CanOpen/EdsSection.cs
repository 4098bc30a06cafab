using System.Collections.Generic;

namespace Ralrarex.Common.Import.CanOpen;

/// <summary>
/// One section of a description file as read from the file: its name, its keys and values in
/// order, and the sections that belong to it (an object list's object sections, an object's
/// sub-object sections).
/// </summary>
public class EdsSection
{
    public EdsSection(string name)
    {
        Name = name;
    }

    public string Name { get; }

    public List<KeyValuePair<string, string>> Properties { get; } = new();

    public List<EdsSection> Children { get; } = new();
}
