/*
 * Turns a data item, and optionally a button entry, into display strings for variable info views.
 * DataItem is captured once in the constructor, and every property recomputes from it when read.
 * Most properties fall back to "-", an empty string or null when there is no item.
 */
using Ralrarex.Common.Import.DataItem;
using Ralrarex.Common.Import.IoLink.DataItem;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.Utils;
using Ralrarex.Visuals.UserControls.IoLink.ViewModels;
using Caliburn.Micro;
using System;

namespace Ralrarex.Visuals.UserControls.IoLink.VariableInfo
{
	public class IoddVariableInfoViewModel : Screen
	{
		private readonly IHaveDataItem _entry;

		public IoddVariableInfoViewModel(IHaveDataItem entry)
		{
			this._entry = entry;
			this.DataItem = entry != null ? entry.Item : (IDataItem)null;
		}

		public IDataItem DataItem { get; }

		public string Index
		{
			get
			{
				DataItemBase dataItemBase = this.DataItem as DataItemBase;
				if (dataItemBase==null) 
                {
					return "-";
				}

                if (dataItemBase.Category == Category.Variable)
                {
                    // Record members show the parent index and their subindex: parent 64 with
                    // subindex 3 gives "64.3". Other variables show their own index.
                    return dataItemBase.IsRecordItem ? string.Format("{0}.{1}", this.DataItem.ParentItem.Index, dataItemBase.RecordInfo.SubIndex) : this.DataItem.Index.ToString();
                }
                else if (dataItemBase.Category == Category.PdIn)
                {
                    return "PDI";
                }
                else if (dataItemBase.Category == Category.PdOut)
                {
                    return "PDO";
                }

				return "-";
			}
		}

		public string ButtonText
		{
			get
			{
				// Text falls back from the button's value name to its description, then to the
				// item's description. Empty strings are skipped, and a non-button entry gives
				// null.
				if (!(this._entry is IoddButtonViewModel entry))
					return null;
				if (!string.IsNullOrEmpty(entry.ValueName))
					return entry.ValueName;
				if (!string.IsNullOrEmpty(entry.Description))
					return entry.Description;
				return string.IsNullOrEmpty(entry.Item.Description) ? (string)null : entry.Item.Description;
			}
		}

		public string ButtonValue
		{
			get
			{
				return (this._entry as IoddButtonViewModel)?.Value;
			}
		}

		public bool IsButton
		{
			get
			{
				return this._entry is IoddButtonViewModel;
			}
		}

		public string Access
		{
			get
			{
				if (this.DataItem == null)
					return string.Empty;
				// Only the five listed access kinds use their enum description; any other value
				// shows "(Unknown)".
				switch (this.DataItem.AccessRights)
				{
					case Common.Import.DataItem.Access.ReadOnly:
					case Common.Import.DataItem.Access.ReadWrite:
					case Common.Import.DataItem.Access.WriteOnly:
					case Common.Import.DataItem.Access.TriggerIndexing:
					case Common.Import.DataItem.Access.TriggerObject:
						return EnumUtils.GetDescription(this.DataItem.AccessRights);
					default:
						return "(Unknown)";
				}
			}
		}

		public string BitOffset
		{
			get
			{
				IDataItem dataItem = this.DataItem;
				return (dataItem != null ? dataItem.GetBitOffset().ToString() : (string)null) ?? string.Empty;
			}
		}

		public string Size
		{
			get
			{
				int? bitLength = this.DataItem?.BitLength;
				// With no data item, the null length formats as empty, giving " bit".
				return string.Format("{0} bit", bitLength);
			}
		}

		public bool? ModifiesOtherVariables
		{
			get
			{
				IDataItem dataItem = this.DataItem;
				// Null means there is no data item, as distinct from false.
				return dataItem == null ? new bool?() : new bool?(dataItem.GetModifiesOtherVariables());
			}
		}
	}
}
