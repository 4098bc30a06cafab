using System.Collections.Generic;
using System.Linq;

namespace Ralrarex.Common.Import.CanOpen;

/// <summary>
/// Reads and writes the comments section: the number of lines and one key per line (Line1,
/// Line2, ...).
/// </summary>
internal class CommentsParser : ICommentsParser
{
    public string Serialize(Comments comments)
    {
        return EdsValues.WriteSection(CommentsKeys.SectionName, comments.Lines
            .Select((line, i) => ($"Line{i + 1}", (object)line))
            .Prepend((CommentsKeys.LinesKey, comments.Lines.Count)).ToArray());
    }

    public Comments Parse(IEnumerable<KeyValuePair<string, string>> edsSectionProperties)
    {
        var comments = new Comments();
        var count = edsSectionProperties.FindUInt(CommentsKeys.LinesKey);
        for (var line = 1; line <= count; line++)
        {
            comments.Lines.Add(edsSectionProperties.Find($"Line{line}") ?? string.Empty);
        }

        return comments;
    }
}
