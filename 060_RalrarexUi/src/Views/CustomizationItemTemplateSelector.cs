using System.Windows;
using System.Windows.Controls;
using Ralrarex.Visuals.DataTemplates;

namespace Ralrarex.Ui.Views;

/// <summary>
/// Picks a customization item's template by the kind of its value: check box, text box or list.
/// </summary>
public class CustomizationItemTemplateSelector : DataTemplateSelector
{
    public DataTemplate CheckTemplate { get; set; }

    public DataTemplate TextBoxTemplate { get; set; }

    public DataTemplate ComboTemplate { get; set; }

    public override DataTemplate SelectTemplate(object item, DependencyObject container)
    {
        return item switch
        {
            ICheckTemplated => CheckTemplate,
            IComboTemplated => ComboTemplate,
            ITextBoxTemplated => TextBoxTemplate,
            _ => base.SelectTemplate(item, container)
        };
    }
}
