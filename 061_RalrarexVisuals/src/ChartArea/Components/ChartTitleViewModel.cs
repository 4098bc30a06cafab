/*
 * Bindable chart title with an optional help tip. Help validity is checked once, in the
 * constructor, and only when both a service and a non-empty id are given. Otherwise HelpIsValid
 * stays false.
 */
using Ralrarex.Common.HelpTip;
using Ralrarex.Common.Interfaces;
using Caliburn.Micro;

namespace Ralrarex.Visuals.ChartArea.Components;

public class ChartTitleViewModel : PropertyChangedBase, IChartTitleViewModel
{
  private string _title;

  public ChartTitleViewModel(string title, IHelpTipService helpTipService = null, string helpId = null)
  {
    Title = title;
    HelpTipService = helpTipService;
    HelpId = helpId;

    if (HelpTipService != null && !string.IsNullOrEmpty(HelpId))
    {
      HelpIsValid = HelpTipService.IsHelpSourceValid(HelpId);
    }
  }

  public string Title
  {
    get => _title;
    set => Set(ref _title, value);
  }

  public IHelpTipService HelpTipService { get; set; }
  public string HelpId { get; set; }
  public bool HelpIsValid { get;set; }

  /// <summary>
  /// Shows help only when the argument is an IHavePopup host and a service exists; other cases
  /// return quietly.
  /// </summary>
  public void HelpTipButtonPressed(object args)
  {
    if (args is not IHavePopup popupHost)
    {
      return;
    }

    HelpTipService?.Show(HelpId, popupHost);
  }
}
