/*
 * Adds attached behaviors to WPF TreeView. SelectedItem makes the selection bindable: setting it
 * selects the item's generated container and scrolls it into view, and selections made in the tree
 * are written back. OverrideArrowNavigation replaces the built-in arrow-key handling with
 * navigation over expanded, generated rows, and DisableArrowNavigation lets an element inside the
 * tree keep default key handling. Per-tree selection state lives in the static Behaviors
 * dictionary.
 */
using Ralrarex.Common.Utils;
using Ralrarex.Visuals.UserControls.TreeListView.Extensions;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Ralrarex.Visuals.Ex
{
  public class TreeViewHelper
  {
    private class TreeViewSelectedItemBehavior
    {
      private readonly TreeView _view;

      public TreeViewSelectedItemBehavior(TreeView view)
      {
        _view = view;
        // A selection made in the tree is pushed into the attached property. That raises
        // SelectedItemChanged, which only reselects the container that is already selected, so no
        // loop follows.
        view.SelectedItemChanged += (sender, e) => { SetSelectedItem(view, e.NewValue); };
        // Unloaded drops the entry and Loaded puts this same instance back; the event handlers
        // stay attached through both.
        view.Unloaded += (sender, e) => { Behaviors.Remove(view); };
        view.Loaded += (sender, e) =>
        {
          if (!Behaviors.ContainsKey(view))
            Behaviors.Add(view, this);
        };
      }

      internal void ChangeSelectedItem(object p)
      {
        // An item with no generated container is ignored, and the current selection stays as it
        // was.
        TreeViewItem tvItem = GetTreeViewItemFromItem(_view, p);
        if (tvItem == null)
          return;

        tvItem.IsSelected = true;
        tvItem.BringIntoView();
      }
    }

    private static TreeViewItem GetTreeViewItemFromItem(TreeView treeView, object item)
    {
      // Top-level items are looked up directly. Only if that fails is every nested generator
      // searched, and the first one that knows the item wins. Items whose containers have not been
      // generated are never found.
      TreeViewItem result = (TreeViewItem)treeView.ItemContainerGenerator.ContainerFromItem(item);
      if (result == null)
      {
        result = treeView.ItemContainerGenerator.GetSelfAndDescendants(GetChildItemContainerGenerators)
                         .Select(x => x?.ContainerFromItem(item))
                         .FirstOrDefault(c=>c != null) as TreeViewItem;
      }
      return result;
    }

    private static IEnumerable<ItemContainerGenerator> GetChildItemContainerGenerators(
      ItemContainerGenerator itemContainerGenerator)
    {
      if (itemContainerGenerator == null || itemContainerGenerator.Items == null)
        return Enumerable.Empty<ItemContainerGenerator>();

      // Items whose container is not a generated TreeViewItem yield null here, and the caller
      // skips these with its null-conditional lookup.
      return itemContainerGenerator.Items.Select(i =>
                                                   (itemContainerGenerator.ContainerFromItem(i) as TreeViewItem)
                                                     ?.ItemContainerGenerator);
    }

    private static IEnumerable<TreeViewItem> GetAllTreeViewItems(TreeView treeView)
    {
      return treeView.GetSelfAndDescendants<ItemsControl>(GetChildTreeViewItems)
                     .OfType<TreeViewItem>();
    }

    private static IEnumerable<TreeViewItem> GetAllVisibleTreeViewItems(TreeView treeView)
    {
      return treeView.GetSelfAndDescendants<ItemsControl>(GetVisibleChildTreeViewItems)
                     .OfType<TreeViewItem>();
    }

    private static IEnumerable<TreeViewItem> GetChildTreeViewItems(ItemsControl itemsControl)
    {
      return itemsControl.Items.OfType<object>()
                         .Select(c => itemsControl.ItemContainerGenerator.ContainerFromItem(c))
                         .OfType<TreeViewItem>();
    }

    /// <summary>
    /// The TreeView itself always yields its children, but a collapsed TreeViewItem yields none, so
    /// only rows the user can reach by expanding are listed.
    /// </summary>
    private static IEnumerable<TreeViewItem> GetVisibleChildTreeViewItems(ItemsControl itemsControl)
    {
      if (itemsControl is TreeViewItem item && !item.IsExpanded)
        return Enumerable.Empty<TreeViewItem>();

      return GetChildTreeViewItems(itemsControl);
    }

    public static readonly DependencyProperty OverrideArrowNavigationProperty =
      DependencyProperty.RegisterAttached("OverrideArrowNavigation", typeof(bool), typeof(TreeViewHelper),
        new PropertyMetadata(false, OverrideArrowNavigationChanged));

    public static readonly DependencyProperty DisableArrowNavigationProperty =
      DependencyProperty.RegisterAttached("DisableArrowNavigation", typeof(bool), typeof(TreeViewHelper),
        new PropertyMetadata(false));

    public static bool GetOverrideArrowNavigation(UIElement element)
    {
      return (bool)element.GetValue(OverrideArrowNavigationProperty);
    }

    public static void SetOverrideArrowNavigation(UIElement element, bool value)
    {
      element.SetValue(OverrideArrowNavigationProperty, value);
    }

    public static void SetDisableArrowNavigation(DependencyObject element, bool value)
    {
      element.SetValue(DisableArrowNavigationProperty, value);
    }

    public static bool GetDisableArrowNavigation(DependencyObject element)
    {
      return (bool)element.GetValue(DisableArrowNavigationProperty);
    }

    private static bool HasArrowNavigationDisabledSource(KeyEventArgs e)
    {
      return e.OriginalSource is DependencyObject source && GetDisableArrowNavigation(source);
    }

    /// <summary>
    /// Only bool values on a TreeView have any effect. The callback runs only when the value
    /// actually changes, so the handler is added once on a switch to true and removed on a switch
    /// to false.
    /// </summary>
    private static void OverrideArrowNavigationChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      if (!(e.NewValue is bool overrideArrowNavigation))
        return;

      if (!(d is TreeView treeView))
        return;

      if (overrideArrowNavigation)
      {
        treeView.PreviewKeyDown += OverrideArrowNavigation_TreeView_PreviewKeyDown;
      }
      else
      {
        treeView.PreviewKeyDown -= OverrideArrowNavigation_TreeView_PreviewKeyDown;
      }
    }

    /// <summary>
    /// PreviewKeyDown tunnels, so this handler runs before the TreeView's own key handling and
    /// replaces it by marking the event handled. Keys other than the four arrows pass through
    /// untouched.
    /// </summary>
    private static void OverrideArrowNavigation_TreeView_PreviewKeyDown(object sender, KeyEventArgs e)
    {
      TreeView treeView = sender as TreeView;
      if (treeView == null)
        return;

      if (HasArrowNavigationDisabledSource(e))
        return;

      if (e.Key == Key.Up || e.Key == Key.Down)
      {
        NavigateVertically(treeView, e);
      }
      else if (e.Key == Key.Left || e.Key == Key.Right)
      {
        NavigateHorizontally(treeView, e);
      }
    }

    private static void NavigateVertically(TreeView treeView, KeyEventArgs keyEventArgs)
    {
      // The event is marked handled before the selection check, so arrow keys never fall back to
      // default navigation, even when nothing resolvable is selected.
      keyEventArgs.Handled = true;

      var selectedItem = GetTreeViewItemFromItem(treeView, treeView.SelectedItem);
      if (selectedItem == null)
        return;

      // Example with visible rows A, B, C and B selected: Down gives index 1 + 1 = 2 and selects
      // C. Down on C gives 3, which is out of range, so nothing happens. A selection missing from
      // the list has index -1, so Down selects A.
      int itemChange = keyEventArgs.Key == Key.Down ? 1 : -1;
      var items = GetAllVisibleTreeViewItems(treeView).ToList();
      int newIndex = items.IndexOf(selectedItem) + itemChange;
      if (newIndex >= 0 && newIndex < items.Count)
      {
        items[newIndex].IsSelected = true;
      }
    }

    private static void NavigateHorizontally(TreeView treeView, KeyEventArgs keyEventArgs)
    {
      keyEventArgs.Handled = true;

      var selectedItem = GetTreeViewItemFromItem(treeView, treeView.SelectedItem);
      if (selectedItem == null)
        return;

      if (keyEventArgs.Key == Key.Left)
      {
        CollapseOrSelectParent(selectedItem);
      }
      else
      {
        ExpandOrSelectFirstChild(treeView, selectedItem);
      }
    }

    private static void CollapseOrSelectParent(TreeViewItem item)
    {
      if (item.IsExpanded)
      {
        item.IsExpanded = false;
      }
      else
      {
        // Left on a collapsed or leaf item selects the nearest enclosing TreeListViewItem found by
        // the visual search; if none is found, the selection stays.
        var parentItem = item.VisualUpwardSearch<UserControls.TreeListView.TreeListViewItem>(false);
        if (parentItem != null)
          parentItem.IsSelected = true;
      }
    }

    private static void ExpandOrSelectFirstChild(TreeView treeView, TreeViewItem item)
    {
      // Right does nothing on an item with no children and expands a collapsed one. On an expanded
      // item it selects the first child, if that child's container exists.
      if (item.Items.Count == 0)
        return;

      if (!item.IsExpanded)
      {
        item.IsExpanded = true;
      }
      else
      {
        var firstChildTreeViewItem = GetTreeViewItemFromItem(treeView, item.Items.OfType<object>().FirstOrDefault());
        if (firstChildTreeViewItem != null)
          firstChildTreeViewItem.IsSelected = true;
      }
    }

    // Using a DependencyProperty as the backing store for SelectedItem.
    // This enables animation, styling, binding, etc...
    public static readonly DependencyProperty SelectedItemProperty =
      DependencyProperty.RegisterAttached("SelectedItem", typeof(object),
        typeof(TreeViewHelper), new UIPropertyMetadata(new object(), SelectedItemChanged));

    /// <summary>
    /// Entries are removed when their TreeView is unloaded and restored when it is loaded again,
    /// so a closed TreeView does not stay referenced by this static dictionary.
    /// </summary>
    private static readonly Dictionary<DependencyObject, TreeViewSelectedItemBehavior> Behaviors =
      new Dictionary<DependencyObject, TreeViewSelectedItemBehavior>();

    public static object GetSelectedItem(DependencyObject obj)
    {
      var result = obj.GetValue(SelectedItemProperty);
      return result;
    }

    public static void SetSelectedItem(DependencyObject obj, object value)
    {
      obj.SetValue(SelectedItemProperty, value);
    }

    /// <summary>
    /// Non-TreeView targets are ignored. The behavior for a tree is created on its first change,
    /// and then the new value is turned into a container selection. The default value is a fresh
    /// object that equals no item, so even a first assignment of null reaches here.
    /// </summary>
    private static void SelectedItemChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
    {
      if (!(obj is TreeView))
        return;
      if (!Behaviors.ContainsKey(obj))
        Behaviors.Add(obj, new TreeViewSelectedItemBehavior(obj as TreeView));

      var view = Behaviors[obj];
      view.ChangeSelectedItem(e.NewValue);
    }
  }
}
