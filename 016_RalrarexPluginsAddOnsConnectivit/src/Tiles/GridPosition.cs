/*
 * Row and column of a grid cell. A value of -1 in either field marks it invalid; a default value
 * (0,0) counts as valid.
 */
namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Tiles
{
    public struct GridPosition
    {
        private const int InvalidRowIndex = -1;
        private const int InvalidColumnIndex = -1;

        public int RowIndex;
        public int ColumnIndex;

        public bool IsValid => RowIndex != InvalidRowIndex && ColumnIndex != InvalidColumnIndex;

        public static GridPosition GetInvalid()
        {
            return new GridPosition { RowIndex = InvalidRowIndex, ColumnIndex = InvalidColumnIndex };
        }
    }
}
