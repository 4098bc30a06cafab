/*
 * How a value range behaves: not set, grow only, manual, or following the displayed values both
 * ways; the Display attributes supply names and descriptions.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.Shared
{
    public enum RangeMode
    {
        [Description("")]
        NotSet,
        [Display(Name = "Grow", Description = "Range grows automatically based on displayed values")]
        GrowOnly,
        [Display(Name = "Manual", Description = "Manual range mode")]
        Manual,
        [Display(Name = "Auto", Description = "Range automatically follows displayed values")]
        GrowAndShrink
    }
}
