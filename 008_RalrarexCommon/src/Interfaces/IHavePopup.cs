/*
 * Shows a popup for a view model passed as a plain object.
 */
namespace Ralrarex.Common.Interfaces
{
    public interface IHavePopup
    {
        void ShowPopup(object viewModel);
    }
}
