/*
 * Gets and sets a single boolean collapsed state through two methods.
 */
namespace Ralrarex.Visuals.UserControls.ViewModels
{
    public interface ICollapsedStateHandler
    {
        bool GetCollapsedState();
        void SetCollapsedState(bool value);
    }
}
