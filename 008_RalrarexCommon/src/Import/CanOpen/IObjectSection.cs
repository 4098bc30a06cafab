using System.Collections.Generic;

namespace Ralrarex.Common.Import.CanOpen;

/// <summary>
/// One object list of a device description (mandatory, optional or manufacturer objects).
/// </summary>
public interface IObjectSection
{
    string Name { get; }

    IReadOnlyList<int> Indices { get; }
}
