/*
 * Visibility rules: visible when greater-or-equal or when less, otherwise collapsed or hidden.
 */
namespace Ralrarex.Visuals.Converters;

public enum ModeEnum {
    VisibleIfGreaterOrEqualElseCollapsed,
    VisibleIfGreaterOrEqualElseHidden,
    VisibleIfLessElseCollapsed,
    VisibleIfLessElseHidden
}
