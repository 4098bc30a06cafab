/*
 * Read-only source of FAQ groups, exposed as an enumerable sequence.
 */
using System.Collections.Generic;

namespace Ralrarex.Common.Services.FaqService
{
    public interface IFaqService
    {
        IEnumerable<FaqGroup> FaqGroups { get; }
    }
}
