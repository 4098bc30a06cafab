/*
 * Adapts the shared visual-state handler to ICollapsedStateHandler so the module sidebar reads and
 * stores its collapsed flag through the module-bar getter and setter.
 */
using Ralrarex.Visuals.UserControls.ViewModels;
using Ralrarex.Visuals.Utils;

namespace Ralrarex.Ui.ViewModels
{
    internal class ModuleSideBarCollapsedStateHandler : ICollapsedStateHandler
    {
        private readonly VisualElementsStateHandler _visualElementsStateHandler;

        public ModuleSideBarCollapsedStateHandler(VisualElementsStateHandler visualElementsStateHandler)
        {
            _visualElementsStateHandler = visualElementsStateHandler;
        }

        public bool GetCollapsedState()
        {
            return _visualElementsStateHandler.GetModuleBarCollapsedState();
        }

        public void SetCollapsedState(bool value)
        {
            _visualElementsStateHandler.SetModuleBarCollapsedState(value);
        }
    }
}
