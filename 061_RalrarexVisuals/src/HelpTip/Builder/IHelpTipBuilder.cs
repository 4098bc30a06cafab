/*
 * Builds help tip view models from an id, or from a description with an optional resourcePath,
 * drawing on settable sources; IsValid checks an id.
 */
using Ralrarex.Common.HelpTip.Descriptions;
using Ralrarex.Common.HelpTip.Source;
using Ralrarex.Visuals.HelpTip.ViewModels;

namespace Ralrarex.Visuals.HelpTip.Builder;

public interface IHelpTipBuilder {

    List<IHelpTipSource> HelperTooltipSources { get; set; }

    HelpTipViewModel ViewModel { get; }

    HelpTipViewModel Create(string id);
    HelpTipViewModel Create(HelpTipDescription description, string resourcePath = null);
    bool IsValid(string id);
}
