/*
 * Wraps a GroupHolderViewModel as pane content and forwards its HasContent changes. Whenever the
 * top or bottom item list changes, it recomputes the collapsed titles. The top title is the first
 * top item and the bottom title the last bottom item. The items between them feed a "..." center
 * title and its tooltip. No title is set until the first collection change.
 */
using Ralrarex.Visuals.UserControls.ViewModels;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;

namespace Ralrarex.Ui.ViewModels;

public class GroupPaneViewModel : PaneViewModel<GroupHolderViewModel>
{
    public GroupPaneViewModel()
        : base()
    {
        Content = new GroupHolderViewModel();
        Content.PropertyChanged += Content_PropertyChanged;
        Content.ItemsAtTop.CollectionChanged += ItemsAtTop_CollectionChanged;
        Content.ItemsAtBottom.CollectionChanged += ItemsAtBottom_CollectionChanged;
    }

    public override bool HasContent => Content.HasContent;

    public override void Dispose()
    {
        Content.PropertyChanged -= Content_PropertyChanged;
        Content.ItemsAtTop.CollectionChanged -= ItemsAtTop_CollectionChanged;
        Content.ItemsAtBottom.CollectionChanged -= ItemsAtBottom_CollectionChanged;
        Content.Dispose();
        base.Dispose();
    }

    private void Content_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        if (e.PropertyName == nameof(HasContent))
        {
            NotifyOfPropertyChange(nameof(HasContent));
        }
    }

    private void ItemsAtTop_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
        CollapsedTopTitle = Content.ItemsAtTop.FirstOrDefault()?.Title;
        UpdateCenterItems();
    }

    private void ItemsAtBottom_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
        CollapsedBottomTitle = Content.ItemsAtBottom.LastOrDefault()?.Title;
        UpdateCenterItems();
    }

    private void UpdateCenterItems()
    {
        CollapsedCenterTitle = GetCollapsedCenterTitle();
        CollapsedCenterTitleTooltip = GetCollapsedCenterTitleTooltip();
    }

    private string GetCollapsedCenterTitle()
    {
        // Example: top [A, B] and bottom [C] give "..." because the top list holds more than one
        // item; top [A] and bottom [C] give null.
        return Content.ItemsAtTop.Count <= 1 && Content.ItemsAtBottom.Count <= 1 ? null : "...";
    }

    private string GetCollapsedCenterTitleTooltip()
    {
        // Center items are every top item after the first and every bottom item before the last;
        // for top [A, B] and bottom [C, D], the tooltip is B and C on separate lines.
        var centerItems = Content.ItemsAtTop.Skip(1).Concat(Content.ItemsAtBottom.SkipLast(1)).ToArray();
        if (!centerItems.Any())
        {
            return null;
        }

        return string.Join("\r\n", centerItems.Select(x => x.Title));
    }
}
