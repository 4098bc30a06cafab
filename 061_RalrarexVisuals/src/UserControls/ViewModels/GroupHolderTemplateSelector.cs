/*
 * Chooses the accordion template for any item that implements IAccordionGroupViewModel, and the
 * plain group template for anything else, null included. Both templates are whatever was assigned
 * to the two properties.
 */
using System.Windows;
using System.Windows.Controls;

namespace Ralrarex.Visuals.UserControls.ViewModels
{
    public class GroupHolderTemplateSelector : DataTemplateSelector
    {
        public DataTemplate AccordionGroupViewTemplate { get; set; }

        public DataTemplate GroupViewTemplate { get; set; }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            if (item is IAccordionGroupViewModel)
            {
                return AccordionGroupViewTemplate;
            }

            return GroupViewTemplate;
        }
    }
}
