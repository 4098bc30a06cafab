/*
 * Carries an element's position together with its width and height.
 */
using System.Windows;

namespace Ralrarex.Visuals.Utils;

public readonly record struct UiElementProportions(
    Point Position,
    double Width,
    double Height);
