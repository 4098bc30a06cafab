/*
 * Holds the details of one drag-and-drop on a grid of tiles: the dragged cell and its row and
 * column spans, the drop cell and its spans, and an original drop cell kept separately from the
 * drop cell.
 */
namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Layout;

public class DragDropInfo
{
    public DragDropInfo(int dragRow, int dragColumn, int dropRow, int dropColumn, int dragRowSpan, int dragColSpan, int dropRowSpan, int dropColSpan, int originalDropRow, int originalDropColumn)
    {
        DragRow = dragRow;
        DragColumn = dragColumn;
        DropRow = dropRow;
        DropColumn = dropColumn;
        DragRowSpan = dragRowSpan;
        DragColSpan = dragColSpan;
        DropRowSpan = dropRowSpan;
        DropColSpan = dropColSpan;
        OriginalDropRow = originalDropRow;
        OriginalDropColumn = originalDropColumn;
        // This flag is the only mutable member. It starts false and is left for other code to set
        // once it is known whether the two areas overlap.
        DragAndDropAreaOverlap = false;
    }

    public int DragRow { get; }
    public int DragColumn { get; }
    public int DropRow { get; }
    public int DropColumn { get; }
    public int DragRowSpan { get; }
    public int DragColSpan { get; }
    public int DropRowSpan { get; }
    public int DropColSpan { get; }
    public int OriginalDropRow { get; }
    public int OriginalDropColumn { get; }
    public bool DragAndDropAreaOverlap { get; set; }
}
