/*
 * Plain holder for a chart title and its help-tip settings; nothing here computes HelpIsValid.
 */
using Ralrarex.Common.HelpTip;

namespace Ralrarex.Visuals.ChartArea.Components;

public class ChartTitle : IHaveHelpTip, IHaveHelpTipService
{
  public ChartTitle(string title)
  {
    Title = title;
  }

  public string Title { get; set; }
  public IHelpTipService HelpTipService { get; set; }
  public string HelpId { get; set; }
  public bool HelpIsValid { get;set; }
}
