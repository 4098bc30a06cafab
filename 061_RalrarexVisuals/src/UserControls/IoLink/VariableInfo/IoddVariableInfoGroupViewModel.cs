/*
 * Groups variable details for the selected data item and is associated only with the configured
 * document types. SetItem either replaces InfoViewModel with a new IoddVariableInfoViewModel or
 * clears it. The Set call raises the change notification for InfoViewModel.
 */
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ralrarex.Visuals.UserControls.IoLink.VariableInfo
{
	public sealed class IoddVariableInfoGroupViewModel : GroupContentViewModelBase, IDependOnSelectedDataItem
	{
		private readonly IEnumerable<Type> _associatedDocTypes;
		private IoddVariableInfoViewModel _infoViewModel;

		public IoddVariableInfoGroupViewModel(IEnumerable<Type> associatedDocTypes, int sortingIndex)
		{
			this._associatedDocTypes = associatedDocTypes;
			this.SortingIndex = sortingIndex;
		}

		public override string DisplayName
		{
			get
			{
				return "Variable Info";
			}
		}

		public IoddVariableInfoViewModel InfoViewModel
		{
			get
			{
				return this._infoViewModel;
			}
			set
			{
				this.Set<IoddVariableInfoViewModel>(ref this._infoViewModel, value, nameof(InfoViewModel));
			}
		}

		public void SetItem(IHaveDataItem entry)
		{
			// An entry without a data item clears the info view instead of showing one with
			// nothing in it.
			if (entry != null && entry.Item != null)
				this.InfoViewModel = new IoddVariableInfoViewModel(entry);
			else
				this.InfoViewModel = null;
		}

		public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
		{
			// Matches exact runtime types only, so a subclass of a listed document type does not
			// match.
			return this._associatedDocTypes.Where<Type>(d => doc.GetType() == d).Any<Type>();
		}
	}
}
