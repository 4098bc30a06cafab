/*
 * Provides attached properties that replace a DevExpress TreeListView's keyboard navigation.
 * Setting OverrideNavigation to true hooks a PreviewKeyDown handler, and setting it to false
 * unhooks it. The handler dispatches arrow, plus/minus, page and Home/End keys to helpers that
 * move focus or expand and collapse the focused node, marking the key handled. Setting
 * DisableNavigation on the element a key originates from lets that key pass through untouched.
 */
using DevExpress.Data.TreeList;
using DevExpress.Xpf.Grid;

using System.Windows;
using System.Windows.Input;

namespace Ralrarex.Visuals.Ex
{
    public class TreeListViewHelper
    {
        /// <summary>
        /// Defaults to false. Its change callback adds or removes the PreviewKeyDown handler, which
        /// is what makes the override take effect.
        /// </summary>
        public static readonly DependencyProperty OverrideNavigationProperty =
            DependencyProperty.RegisterAttached("OverrideNavigation", typeof(bool), typeof(TreeListViewHelper),
            new PropertyMetadata(false, OverrideArrowNavigationChanged));

        /// <summary>
        /// Read from the key event's OriginalSource, so it must be set on the element that raises
        /// the key event, not on the TreeListView. It has no change callback.
        /// </summary>
        public static readonly DependencyProperty DisableNavigationProperty =
            DependencyProperty.RegisterAttached("DisableNavigation", typeof(bool), typeof(TreeListViewHelper),
            new PropertyMetadata(false));

        public static void SetOverrideNavigation(DependencyObject element, bool value)
        {
            element.SetValue(OverrideNavigationProperty, value);
        }

        public static bool GetOverrideNavigation(DependencyObject element)
        {
            return (bool)element.GetValue(OverrideNavigationProperty);
        }

        public static void SetDisableNavigation(DependencyObject element, bool value)
        {
            element.SetValue(DisableNavigationProperty, value);
        }

        public static bool GetDisableNavigation(DependencyObject element)
        {
            return (bool)element.GetValue(DisableNavigationProperty);
        }

        private static bool HasNavigationDisabledSource(KeyEventArgs e)
        {
            // Only the original source itself is checked; the flag set on an ancestor of that
            // element does not count.
            return e.OriginalSource is DependencyObject source && GetDisableNavigation(source);
        }

        private static void OverrideArrowNavigationChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Anything other than a TreeListView is ignored, so the property has no effect on
            // other elements.
            if (!(e.NewValue is bool value && d is TreeListView treeListView))
            {
                return;
            }

            if (value)
            {
                treeListView.PreviewKeyDown += OverrideArrowNavigation_TreeListView_PreviewKeyDown;
            }
            else
            {
                treeListView.PreviewKeyDown -= OverrideArrowNavigation_TreeListView_PreviewKeyDown;
            }
        }

        private static void OverrideArrowNavigation_TreeListView_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (!(sender is TreeListView treeListView))
            {
                return;
            }

            if (HasNavigationDisabledSource(e))
            {
                return;
            }

            // Keys not listed here fall through with Handled unchanged, so they keep their normal
            // handling.
            switch (e.Key)
            {
                case Key.Up:
                case Key.Down:
                    NavigateVertically(treeListView, e);
                    break;

                case Key.Left:
                case Key.Right:
                    NavigateHorizontally(treeListView, e);
                    break;

                case Key.Add:
                case Key.Subtract:
                case Key.OemPlus:
                case Key.OemMinus:
                    ExpandOrCollapseCurrentNode(treeListView, e);
                    break;

                case Key.PageUp:
                case Key.PageDown:
                    NavigatePage(treeListView, e);
                    break;

                case Key.Home:
                case Key.End:
                    NavigateToFirstOrLastRow(treeListView, e);
                    break;
            }
        }

        private static void NavigateVertically(TreeListView treeListView, KeyEventArgs keyEventArgs)
        {
            // Marked handled before moving, whether or not a move is possible, for example Up on
            // the first row.
            keyEventArgs.Handled = true;

            if (keyEventArgs.Key == Key.Up)
            {
                treeListView.MovePrevRow();
                return;
            }

            if (keyEventArgs.Key == Key.Down)
            {
                treeListView.MoveNextRow();
            }
        }

        private static void NavigateHorizontally(TreeListView treeListView, KeyEventArgs keyEventArgs)
        {
            // With no focused node, the key is passed on unhandled.
            var currentNode = treeListView.FocusedNode;

            if (currentNode == null)
            {
                return;
            }

            keyEventArgs.Handled = true;

            if (keyEventArgs.Key == Key.Left)
            {
                NavigateLeft(treeListView, currentNode);
                return;
            }

            if (keyEventArgs.Key == Key.Right)
            {
                NavigateRight(treeListView, currentNode);
            }
        }

        private static void NavigateLeft(TreeListView treeListView, TreeListNode currentNode)
        {
            // Collapse an expanded node, otherwise go to its parent node
            if (currentNode.HasChildren && currentNode.IsExpanded)
            {
                // Left on an expanded node only collapses it; a second Left then moves focus to
                // the parent.
                currentNode.IsExpanded = false;
                return;
            }

            // Root nodes have no parent, so Left on a collapsed or childless root is handled but
            // changes nothing.
            var parentNode = currentNode.ParentNode;

            if (parentNode != null)
            {
                treeListView.FocusedRowHandle = parentNode.RowHandle;
            }
        }

        private static void NavigateRight(TreeListView treeListView, TreeListNode currentNode)
        {
            // Cannot traverse more to the right if there is no child node
            if (!currentNode.HasChildren)
            {
                return;
            }

            // Expand the node if it is collapsed
            if (!currentNode.IsExpanded)
            {
                // Right on a collapsed node only expands it; a second Right, with the node now
                // expanded, moves to the next row.
                currentNode.IsExpanded = true;
                return;
            }

            // Return to default behaviour if parent already has been expanded, go to next row
            treeListView.MoveNextRow();
        }

        private static void ExpandOrCollapseCurrentNode(TreeListView treeListView, KeyEventArgs keyEventArgs)
        {
            var currentNode = treeListView.FocusedNode;

            if (currentNode == null)
            {
                return;
            }

            keyEventArgs.Handled = true;

            // Add and Subtract are the numeric keypad keys, and OemPlus and OemMinus are the main
            // keyboard ones; both pairs act the same. IsExpanded is set even on a node without
            // children.
            if (keyEventArgs.Key == Key.Add || keyEventArgs.Key == Key.OemPlus)
            {
                currentNode.IsExpanded = true;
                return;
            }

            if (keyEventArgs.Key == Key.Subtract || keyEventArgs.Key == Key.OemMinus)
            {
                currentNode.IsExpanded = false;
            }
        }

        private static void NavigatePage(TreeListView treeListView, KeyEventArgs keyEventArgs)
        {
            // Handled unconditionally, because the dispatch switch only sends PageUp and PageDown
            // here.
            keyEventArgs.Handled = true;

            switch (keyEventArgs.Key)
            {
                case Key.PageUp:
                    treeListView.MovePrevPage();
                    break;
                case Key.PageDown:
                    treeListView.MoveNextPage();
                    break;
            }
        }

        private static void NavigateToFirstOrLastRow(TreeListView treeListView, KeyEventArgs keyEventArgs)
        {
            // Handled unconditionally, because the dispatch switch only sends Home and End here.
            keyEventArgs.Handled = true;

            switch (keyEventArgs.Key)
            {
                case Key.Home:
                    treeListView.MoveFirstRow();
                    break;
                case Key.End:
                    treeListView.MoveLastRow();
                    break;
            }
        }
    }
}
