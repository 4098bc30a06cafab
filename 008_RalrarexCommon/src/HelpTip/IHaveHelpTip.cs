/*
 * An object with a help tip: a help id, a validity flag and, inherited, the help tip service.
 */
using Ralrarex.Common.HelpTip.Source;

namespace Ralrarex.Common.HelpTip
{
    public interface IHaveHelpTip : IHaveHelpTipService
    {
        string HelpId { get; set; }

        bool HelpIsValid { get; set; }
    }
}
