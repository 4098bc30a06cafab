/*
 * Highlight state of a column: none, hovered, or selected.
 */
namespace Ralrarex.Visuals.UserControls.DeviceTable.IoLink.ViewModels.ProcessDataViewerOctetViewModels.ColumnViewModels
{
    public enum HighlightMode
    {
        None,
        Hovered,
        Selected
    }
}
