/*
 * Kinds of element a help tip body can hold, such as titles, text, lists, pictures and groups.
 */
namespace Ralrarex.Common.HelpTip.Descriptions
{
    public enum HelpTipContentType
    {
        Title,
        Subtitle,
        EmptyLine,
        Text,
        List,
        Picture,
        Group,
        PictureList,
        Embedded,
        Image,
        Internal
    }
}
