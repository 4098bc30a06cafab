/*
 * Supplies a tile's default background, info background and border brushes, the brushes for drag
 * and drop borders, and all available brushes.
 */
using System.Collections.Generic;
using System.Windows.Media;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Interfaces
{
    public interface ITileColorSource
    {
        Brush DefaultBackgroundBrush { get; }
        Brush DefaultGeneralInfoBackgroundBrush { get; }
        Brush DefaultBorderBrush { get; }
        Brush DragBorderBrush { get; }
        Brush DropBorderBrush { get; }

        /// <summary>
        ///     All available brushes.
        /// </summary>
        IEnumerable<Brush> Brushes { get; }
    }
}
