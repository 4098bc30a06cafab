/*
 * Classifies tree items as process data input or output and collects the children or leaves of a
 * node. An item with a data item is judged only by that item's category. A node without one counts
 * only when every child qualifies, checked recursively down the tree.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrarex.Common.Import.DataItem;
using Ralrarex.Common.Import.IoLink.DataItem;
using Ralrarex.Common.Interfaces;

namespace Ralrarex.Visuals.UserControls.IoLink.ViewModels
{
	public static class IoddItemExtensions
	{
		public static bool IsPdiItem(this IIoddItem item)
		{
			var dataItem = (item as IHaveDataItem)?.Item;

			if (dataItem != null)
			{
				return dataItem.GetCategory() == Category.PdIn;
			}

			if (item is IIoddNodeItem node)
			{
				// All returns true for an empty sequence, so a node with no children counts as
				// PDI, and in the same way as PDO.
				if (node.Children.All(x => x.IsPdiItem()))
				{
					return true;
				}
			}
			
			return false;
		}

		public static bool IsPdoItem(this IIoddItem item)
		{
			var dataItem = (item as IHaveDataItem)?.Item;

			if (dataItem != null)
			{
				return dataItem.GetCategory() == Category.PdOut;
			}

			if (item is IIoddNodeItem node)
			{
				if (node.Children.All(x => x.IsPdoItem()))
				{
					return true;
				}
			}

			return false;
		}

		public static IEnumerable<IIoddItem> GetChildren(this IIoddItem ioddItem)
		{
			// Items that are not nodes, and nodes whose Children is null, both give an empty
			// sequence rather than null.
			return (ioddItem as IIoddNodeItem)?.Children ?? Enumerable.Empty<IIoddItem>();
		}

		public static IEnumerable<IIoddItem> GetVisibleChildren(this IIoddItem ioddItem)
		{
			return (ioddItem as IIoddNodeItem)?.VisibleChildren ?? Enumerable.Empty<IIoddItem>();
		}

		/// <summary>
		/// The items below this one (itself included) that have no children, found through the
		/// given children (all or only the visible ones).
		/// </summary>
		public static IEnumerable<IIoddItem> GetLeaves(this IIoddItem item, Func<IIoddItem, IEnumerable<IIoddItem>> getChildren)
		{
			var children = getChildren(item).ToArray();
			// Given A with children B and C, where C holds D, the result is B and D; an item with
			// no children returns only itself.
			return children.Length == 0 ? new[] { item } : children.SelectMany(child => child.GetLeaves(getChildren));
		}
	}
}
