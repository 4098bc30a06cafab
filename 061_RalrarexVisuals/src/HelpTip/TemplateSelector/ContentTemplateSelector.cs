/*
 * Picks the WPF data template for a help tip view model. It tests the content of the hosting
 * ContentPresenter against each view model type in turn and looks up a template resource by a
 * fixed key from that presenter's resource scope.
 */
using System.Windows;
using System.Windows.Controls;
using Ralrarex.Visuals.HelpTip.ViewModels;

namespace Ralrarex.Visuals.HelpTip.TemplateSelector;

public class ContentTemplateSelector : DataTemplateSelector
{
    public override DataTemplate SelectTemplate(object item, DependencyObject container)
    {
        // Selection goes by the container's Content, not by the item argument. A container that is
        // not a ContentPresenter fails every check and gets null.
        var element = container as FrameworkElement;
        // FindResource searches upward from the presenter and throws if the key is not found, so
        // each key must exist in an enclosing resource dictionary or in the application resources.
        if ((container as ContentPresenter)?.Content is PictureViewModel)
            return element.FindResource("PictureTemplate") as DataTemplate;
        if ((container as ContentPresenter)?.Content is PictureListViewModel)
            return element.FindResource("PictureListTemplate") as DataTemplate;
        if ((container as ContentPresenter)?.Content is ColumnViewModel)
            return element.FindResource("TwoColumnDataTemplate") as DataTemplate;

        if ((container as ContentPresenter)?.Content is TextViewModel)
            return element.FindResource("TextAndHeaderTemplate") as DataTemplate;

        if ((container as ContentPresenter)?.Content is ListViewModel listViewModel)
        {
            // A list with at least one item header uses the titled template; otherwise the plain
            // list template is used.
            if (listViewModel.IsTitled)
                return element.FindResource("TitledListViewDataTemplate") as DataTemplate;
            return element.FindResource("ListViewDataTemplate") as DataTemplate;
        }

        if ((container as ContentPresenter)?.Content is GroupsViewModel)
            return element.FindResource("GroupsViewDataTemplate") as DataTemplate;
        if ((container as ContentPresenter)?.Content is TwoColumnListViewModel)
            return element.FindResource("TwoColumnListDataTemplate") as DataTemplate;
        if ((container as ContentPresenter)?.Content is SingleViewModel)
            return element.FindResource("SingleDataTemplate") as DataTemplate;
        if ((container as ContentPresenter)?.Content is SingleColumnListViewModel)
            return element.FindResource("SingleColumnListDataTemplate") as DataTemplate;
        if ((container as ContentPresenter)?.Content is TitleViewModel)
            return element.FindResource("TitleTemplate") as DataTemplate;
        if ((container as ContentPresenter)?.Content is SubtitleViewModel)
            return element.FindResource("SubtitleTemplate") as DataTemplate;
        if ((container as ContentPresenter)?.Content is EmptyLineViewModel)
            return element.FindResource("EmptyLineTemplate") as DataTemplate;
        // Content of any type not tested above gets no template.
        return null;
    }
}
