/*
 * Gives an object a settable help tip service for showing its tips.
 */
namespace Ralrarex.Common.HelpTip
{
    public interface IHaveHelpTipService
    {
        IHelpTipService HelpTipService { get; set; }
    }
}
