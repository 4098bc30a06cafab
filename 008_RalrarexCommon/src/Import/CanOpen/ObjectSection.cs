using System.Collections.Generic;

namespace Ralrarex.Common.Import.CanOpen;

/// <summary>
/// One object list of a description: its section name and the indices of its objects, in order.
/// </summary>
public class ObjectSection : IObjectSection
{
    public ObjectSection(string name, IReadOnlyList<int> indices)
    {
        Name = name;
        Indices = indices;
    }

    public string Name { get; }

    public IReadOnlyList<int> Indices { get; }
}
