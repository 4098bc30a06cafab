namespace Ralrarex.Common.Import.CanOpen;

/// <summary>
/// The comments section of a device description (see CommentsKeys); no caller reads members of it
/// yet.
/// </summary>
public class Comments
{
}
