/*
 * Exposes a dynamic bag of shared pens; the static constructor fills it with a black pen of
 * thickness 1, created right away by reading a Lazy.
 */
using System;
using System.Dynamic;
using System.Windows.Media;

namespace Ralrarex.Visuals.Utils;

[Obsolete]
public static class Assets
{
    public static dynamic Pens { get; } = new ExpandoObject();

    static Assets()
    {
        Pens._lazyBlack = new Lazy<Pen>(
            () => new Pen(Brushes.Black, thickness: 1));

        Pens.Black = Pens._lazyBlack.Value;
    }
}
