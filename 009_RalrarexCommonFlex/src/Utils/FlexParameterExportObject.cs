/*
 * One exported parameter row. ContextTitle names its group, and FullTitle joins group and title,
 * for example "Output > Gain".
 */
namespace Ralrarex.Common.Flex.Utils;

public class FlexParameterExportObject(string title, string value, string contextTitle)
{
    public string FullTitle => ContextTitle + " > " + Title;

    public string ContextTitle { get; set; } = contextTitle;

    public string Title { get; set; } = title;

    public string Value { get; set; } = value;
}
