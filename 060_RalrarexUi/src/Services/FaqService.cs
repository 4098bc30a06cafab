using System.Collections.Generic;
using Ralrarex.Common.Configuration;
using Ralrarex.Common.Services.FaqService;

namespace Ralrarex.Ui.Services;

/// <summary>
/// The questions and answers of Assets/Help/faq.json, by category.
/// </summary>
public class FaqService : IFaqService
{
    public FaqService(IPathConfiguration pathConfiguration)
    {
        FaqGroups = HelpContent.Read<FaqGroup>(pathConfiguration.AssetsPath, "faq.json");
    }

    public IEnumerable<FaqGroup> FaqGroups { get; }
}
