/*
 * Code-behind for a DevExpress grid view that adds the clicked row's own context-menu entries to
 * the grid menu.
 */
using Ralrarex.Visuals.UserControls.DeviceTable.IoLink.Views;
using MoreLinq;

namespace Ralrarex.Visuals.UserControls.DeviceTable.Common.Views;

public partial class ItemTreeTabView
{
    public ItemTreeTabView()
    {
        InitializeComponent();
    }

    private void DataViewBase_OnShowGridMenu(object sender, DevExpress.Xpf.Grid.GridMenuEventArgs e)
    {
        // Menus opened on anything but a cell editor, or on rows that aren't IItemViewModel, keep
        // the default grid menu.
        if (e.TargetElement is not DevExpress.Xpf.Grid.LightweightCellEditor cell)
        {
            return;
        }

        if (cell.RowData.Row is not ViewModels.IItemViewModel item)
        {
            return;
        }

        item.ContextMenu.ForEach(x =>
        {
            e.Customizations.Add(x.ToDevExpressContextMenuItem());
        });
    }
}
