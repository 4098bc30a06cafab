/*
 * Picks a DevExpress grid cell template: cells whose row is an IoddLeafItem get
 * IoddParameterTemplate, and anything else gets DefaultTemplate.
 */
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Grid;
using Ralrarex.Visuals.UserControls.IoLink.ViewModels;

namespace Ralrarex.Visuals.UserControls.IoLink.Views
{
    public class DxNameTemplateSelector : DataTemplateSelector
    {
        public DataTemplate DefaultTemplate { get; set; }
        public DataTemplate IoddParameterTemplate { get; set; }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            var cell = item as EditGridCellData;
            // Items that are not EditGridCellData, null included, fall through to DefaultTemplate.
            if (cell != null && cell.RowData.Row is IoddLeafItem)
            {
                return IoddParameterTemplate;
            }
            return DefaultTemplate;
        }
    }
}
