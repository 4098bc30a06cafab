/*
 * A named help tip source that loads a tip's description by id, resolves its resource path and
 * validates ids.
 */
using Ralrarex.Common.HelpTip.Descriptions;

namespace Ralrarex.Common.HelpTip.Source
{
    public interface IHelpTipSource
    {
        string SourceId { get; set; }

        HelpTipDescription LoadDescription(string id);

        string GetResourcePath(string id);

        bool IsValid(string id);
    }
}
