// Stands in for DevExpress.Xpf.Grid's tree list (packages DevExpress.Wpf.Grid, not served here):
// plain WPF controls holding the rows, the focused node and the grid menu event the code uses.
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using DevExpress.Xpf.Bars;

[assembly: XmlnsDefinition("http://schemas.devexpress.com/winfx/2008/xaml/grid", "DevExpress.Xpf.Grid")]

namespace DevExpress.Data.TreeList
{
    /// <summary>
    /// Namespace of the tree list's data nodes; the code imports it.
    /// </summary>
    internal static class TreeListNamespace
    {
    }
}

namespace DevExpress.Xpf.Grid
{
    public delegate void GridMenuEventHandler(object sender, GridMenuEventArgs e);

    /// <summary>
    /// The grid's view; the menu it opens on a cell can be extended through ShowGridMenu.
    /// </summary>
    public abstract class DataViewBase : Control
    {
        public event GridMenuEventHandler ShowGridMenu;
    }

    /// <summary>
    /// The tree list control; its view does the navigation.
    /// </summary>
    [ContentProperty(nameof(View))]
    public class TreeListControl : Control
    {
        public TreeListView View { get; set; }
    }

    /// <summary>
    /// A row of the tree list: its row object, its child nodes and whether they are shown.
    /// </summary>
    public class TreeListNode
    {
        private readonly List<TreeListNode> _nodes = new List<TreeListNode>();

        public TreeListNode(object content, TreeListNode parentNode = null)
        {
            Content = content;
            ParentNode = parentNode;
            parentNode?._nodes.Add(this);
        }

        public object Content { get; }

        public TreeListNode ParentNode { get; }

        public IList<TreeListNode> Nodes => _nodes;

        public bool HasChildren => _nodes.Count > 0;

        public bool IsExpanded { get; set; }

        public int RowHandle { get; internal set; }
    }

    /// <summary>
    /// The tree list's view: moves the focus over the visible rows (the root nodes and the children
    /// of expanded nodes, in order).
    /// </summary>
    public class TreeListView : DataViewBase
    {
        private readonly List<TreeListNode> _nodes = new List<TreeListNode>();

        public IList<TreeListNode> Nodes => _nodes;

        public int PageRowCount { get; set; } = 10;

        public int FocusedRowHandle { get; set; }

        public TreeListNode FocusedNode => VisibleNodes().FirstOrDefault(n => n.RowHandle == FocusedRowHandle);

        public void MovePrevRow() => MoveBy(-1);

        public void MoveNextRow() => MoveBy(1);

        public void MovePrevPage() => MoveBy(-PageRowCount);

        public void MoveNextPage() => MoveBy(PageRowCount);

        public void MoveFirstRow() => MoveBy(int.MinValue / 2);

        public void MoveLastRow() => MoveBy(int.MaxValue / 2);

        private void MoveBy(int rows)
        {
            var visible = VisibleNodes();
            if (visible.Count == 0)
            {
                return;
            }

            var index = visible.FindIndex(n => n.RowHandle == FocusedRowHandle);
            var target = (long)(index < 0 ? 0 : index) + rows;
            FocusedRowHandle = visible[(int)System.Math.Clamp(target, 0, visible.Count - 1)].RowHandle;
        }

        private List<TreeListNode> VisibleNodes()
        {
            var visible = new List<TreeListNode>();
            void Add(IEnumerable<TreeListNode> nodes)
            {
                foreach (var node in nodes)
                {
                    node.RowHandle = visible.Count;
                    visible.Add(node);
                    if (node.IsExpanded)
                    {
                        Add(node.Nodes);
                    }
                }
            }

            Add(_nodes);
            return visible;
        }
    }

    /// <summary>
    /// The data behind a grid row; Row is the row object.
    /// </summary>
    public class RowData
    {
        public object Row { get; set; }
    }

    /// <summary>
    /// The data of an edited cell.
    /// </summary>
    public class EditGridCellData
    {
        public RowData RowData { get; set; } = new RowData();
    }

    /// <summary>
    /// The element that shows a cell.
    /// </summary>
    public class LightweightCellEditor : ContentControl
    {
        public RowData RowData { get; set; } = new RowData();
    }

    public class GridMenuEventArgs : RoutedEventArgs
    {
        /// <summary>
        /// The element the menu was opened on.
        /// </summary>
        public object TargetElement { get; set; }

        /// <summary>
        /// Items added to the menu.
        /// </summary>
        public IList<BarItem> Customizations { get; } = new List<BarItem>();
    }
}
