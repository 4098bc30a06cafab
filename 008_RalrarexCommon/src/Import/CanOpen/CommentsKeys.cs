/*
 * Section and key names used for the Comments section of a description file.
 */
namespace Ralrarex.Common.Import.CanOpen;

public static class CommentsKeys
{
    public const string SectionName = "Comments";
    public const string LinesKey = "Lines";
}
