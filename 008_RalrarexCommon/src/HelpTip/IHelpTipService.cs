/*
 * Shows help tips through a popup host, either by id or from a ready description, and checks
 * whether an id is valid.
 */
using Ralrarex.Common.HelpTip.Descriptions;
using Ralrarex.Common.Interfaces;

namespace Ralrarex.Common.HelpTip
{
    public interface IHelpTipService
    {
        void Show(string id, IHavePopup havePopup);

        void Show(HelpTipDescription description, IHavePopup havePopup);

        bool IsHelpSourceValid(string id);
    }
}
