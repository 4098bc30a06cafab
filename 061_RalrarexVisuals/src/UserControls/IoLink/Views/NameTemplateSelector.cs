/*
 * Chooses a name template for standard WPF controls: IoddParameterViewModel items get
 * IoddParameterTemplate, and anything else, null included, gets DefaultTemplate.
 */
using System.Windows;
using System.Windows.Controls;
using Ralrarex.Visuals.UserControls.IoLink.ViewModels;

namespace Ralrarex.Visuals.UserControls.IoLink.Views
{
    public class NameTemplateSelector : DataTemplateSelector
    {
        public DataTemplate DefaultTemplate { get; set; }
        public DataTemplate IoddParameterTemplate { get; set; }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            // Tests the item itself, not a cell wrapping a row as the grid selector does.
            if (item is IoddParameterViewModel)
            {
                return IoddParameterTemplate;
            }
            return DefaultTemplate;
        }
    }
}
