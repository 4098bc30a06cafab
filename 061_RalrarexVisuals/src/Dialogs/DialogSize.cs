/*
 * Size presets for dialogs, from small through extra-large, plus variable ones.
 */
namespace Ralrarex.Visuals.Dialogs;

public enum DialogSize {
    Small,
    SmallWidthVariableHeight,
    Medium,
    Large,
    XLarge,
    XxLarge,
    Variable,
}
