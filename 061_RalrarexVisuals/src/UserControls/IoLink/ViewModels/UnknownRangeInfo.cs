/*
 * Subclasses RangeInfo without adding members; only its type tells it apart.
 */
using Ralrarex.Common.Devices.Variables;

namespace Ralrarex.Visuals.UserControls.IoLink.ViewModels
{
    public class UnknownRangeInfo : RangeInfo
    {
    }
}
