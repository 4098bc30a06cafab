using System.Collections.Generic;

namespace Ralrarex.Common.Services.FaqService
{
    /// <summary>
    /// The FAQ entries of one category.
    /// </summary>
    public class FaqGroup
    {
        public string GroupCategory { get; set; }

        public List<FaqItem> Faqs { get; set; } = new List<FaqItem>();
    }
}
