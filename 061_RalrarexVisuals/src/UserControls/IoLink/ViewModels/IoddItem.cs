/*
 * Common base for IODD tree items: DisplayName mirrors Name and Type reports the concrete runtime
 * type. The context menu is rebuilt from the overridable BuildContextMenu on every read and is
 * empty by default.
 */
using Ralrarex.Common.Import.IoLink.DataItem;
using System;
using System.Collections.Generic;
using Ralrarex.Common.Interfaces;
using Caliburn.Micro;

namespace Ralrarex.Visuals.UserControls.IoLink.ViewModels
{
	public abstract class IoddItem : PropertyChangedBase, IIoddItem
	{
		public string Name { get; protected set; }

		public Type Type => GetType();

		public IEnumerable<Visuals.UserControls.ViewModels.ContextMenuItemViewModel> ContextMenu => BuildContextMenu();

		public string DisplayName => Name;

		public virtual bool ShowParentName { get; set; }
		public string ParentName { get; protected set; }

		/// <summary>
		/// Null by default, meaning the item offers no info popup unless a subclass supplies one.
		/// </summary>
		public virtual Screen InfoViewModel => null;

		protected virtual List<Visuals.UserControls.ViewModels.ContextMenuItemViewModel> BuildContextMenu()
		{
			return new List<Visuals.UserControls.ViewModels.ContextMenuItemViewModel>();
		}
	}
}
