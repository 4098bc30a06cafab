/*
 * Picks ParameterTemplate for a grid cell whose row is a LeafItemViewModelBase, and
 * DefaultTemplate for every other item, including anything that is not an editable grid cell.
 */
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Grid;
using Ralrarex.Visuals.UserControls.DeviceTable.Common.ViewModels;

namespace Ralrarex.Visuals.UserControls.DeviceTable.Common.Views
{
    public class NameTemplateSelector : DataTemplateSelector
    {
        public DataTemplate DefaultTemplate { get; set; }

        public DataTemplate ParameterTemplate { get; set; }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            if (item is EditGridCellData editGridCellData && editGridCellData.RowData.Row is LeafItemViewModelBase)
            {
                return ParameterTemplate;
            }

            return DefaultTemplate;
        }
    }
}
