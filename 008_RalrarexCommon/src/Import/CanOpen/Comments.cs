using System.Collections.Generic;

namespace Ralrarex.Common.Import.CanOpen;

/// <summary>
/// The comments section of a device description (see CommentsKeys): its lines in order.
/// </summary>
public class Comments
{
    public List<string> Lines { get; } = new();
}
