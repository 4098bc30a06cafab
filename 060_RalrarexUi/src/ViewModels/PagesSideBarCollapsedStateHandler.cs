/*
 * Keeps the page sidebar's collapsed flag in the visual-elements state handler under one fixed
 * key, so all pages share it. When no value is stored, false (expanded) is passed as the default.
 */
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.Utils;
using Ralrarex.Visuals.UserControls.ViewModels;
using Ralrarex.Visuals.Utils;

namespace Ralrarex.Ui.ViewModels
{
  internal class PagesSideBarCollapsedStateHandler : ICollapsedStateHandler
  {
    private const string Key = "GlobalPageSidebarCollapseState";
    private readonly VisualElementsStateHandler _visualElementsStateHandler;

    public PagesSideBarCollapsedStateHandler(VisualElementsStateHandler visualElementsStateHandler)
    {
      _visualElementsStateHandler = visualElementsStateHandler;
    }

    public bool GetCollapsedState()
    {
      return _visualElementsStateHandler.GetSideBarCollapsedState(Key, false);
    }

    public void SetCollapsedState(bool value)
    {
      _visualElementsStateHandler.SetSideBarCollapsedState(Key, value);
    }
  }
}
