/*
 * Size options for a help tip: three fixed sizes, plus Free.
 */
namespace Ralrarex.Common.HelpTip.Descriptions
{
    public enum HelpTipSize
    {
        Small,
        Medium,
        Large,
        Free,
    }
}
