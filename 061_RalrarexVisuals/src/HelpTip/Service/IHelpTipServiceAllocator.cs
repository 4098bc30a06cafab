/*
 * Attaches help by id or a help service, returning the same typed component.
 */
using Ralrarex.Common.HelpTip;

namespace Ralrarex.Visuals.HelpTip.Service;

public interface IHelpTipServiceAllocator {
    T Assign<T>(T componentWithHelp, string helpId) where T: IHaveHelpTip;
    T AssignService<T>(T componentWithHelp) where T: IHaveHelpTipService;
}
