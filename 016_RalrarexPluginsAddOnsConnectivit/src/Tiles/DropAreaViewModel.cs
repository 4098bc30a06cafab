/*
 * View model for a grid cell drawn as a border in the brush passed in; it reports CellType.Border.
 */
using System.Windows.Media;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Tiles
{
    public class DropAreaViewModel : GridCellViewModel
    {
        public DropAreaViewModel(Brush borderBrush)
        {
            BorderBrush = borderBrush;
        }

        public override CellType Type => CellType.Border;

        public Brush BorderBrush { get; }
    }
}
