/*
 * Turns a table entry's data item into display strings for the variable info panel: index (or
 * PDI/PDO for process data), access rights, bit offset, size and, for button entries, the button's
 * text and value. Each property is computed on read from the entry and item fixed at construction.
 * Most properties fall back to a dash, an empty string, null or "(Unknown)" when the item is
 * missing or of another kind.
 */
using System;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.Import.DataItem;
using Ralrarex.Common.Import.IoLink.DataItem;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.Utils;
using Ralrarex.Visuals.UserControls.DeviceTable.Common.ViewModels;
using Caliburn.Micro;

namespace Ralrarex.Visuals.UserControls.DeviceTable.IoLink.VariableInfo;

public class IoddVariableInfoViewModel : Screen
{
    private readonly IHaveDataItem _entry;

    public IoddVariableInfoViewModel(IHaveDataItem entry)
    {
        _entry = entry;
        // A null entry gives a null DataItem. Index, Access, BitOffset, Size and
        // ModifiesOtherVariables all check for that.
        DataItem = entry?.Item;
    }

    public IDataItem DataItem { get; }

    public string Index
    {
        get
        {
            if (DataItem is DataItemBase dataItemBase)
            {
                if (dataItemBase.Category == Category.Variable)
                {
                    // Record members show the parent's index and their subindex joined by a dot,
                    // e.g. parent index 64 and subindex 3 give "64.3". Plain variables show their
                    // own index.
                    return dataItemBase.IsRecordItem
                        ? $"{DataItem.ParentItem.Index}.{dataItemBase.RecordInfo.SubIndex}"
                        : DataItem.Index.ToString();
                }

                if (dataItemBase.Category == Category.PdIn)
                {
                    return "PDI";
                }

                if (dataItemBase.Category == Category.PdOut)
                {
                    return "PDO";
                }
            }

            // Any other category, or an item that is not a DataItemBase, shows a dash.
            return "-";
        }
    }

    public string ButtonText
    {
        get
        {
            // Button text falls back in order: the value name, the button's description, then the
            // item's description. If all are empty, or the entry is not a button, the result is
            // null.
            if (_entry is ButtonViewModel buttonViewModel)
            {
                // Regular button
                if (string.IsNullOrEmpty(buttonViewModel.ValueName) == false)
                {
                    return buttonViewModel.ValueName;
                }

                if (string.IsNullOrEmpty(buttonViewModel.Description) == false)
                {
                    return buttonViewModel.Description;
                }

                if (string.IsNullOrEmpty(buttonViewModel.Item.Description) == false)
                {
                    return buttonViewModel.Item.Description;
                }
            }

            return null;
        }
    }

    public string ButtonValue => _entry is ButtonViewModel buttonViewModel ? buttonViewModel.Value : null;

    public bool IsButton => _entry is ButtonViewModel;

    public string Access
    {
        get
        {
            if (DataItem == null)
            {
                return string.Empty;
            }

            // Each of the five listed access rights shows its enum description; any other value
            // shows "(Unknown)".
            return DataItem.AccessRights switch
            {
                Ralrarex.Common.Import.DataItem.Access.ReadOnly => DataItem.AccessRights.GetDescription(),
                Ralrarex.Common.Import.DataItem.Access.WriteOnly => DataItem.AccessRights.GetDescription(),
                Ralrarex.Common.Import.DataItem.Access.ReadCyclic => DataItem.AccessRights.GetDescription(),
                Ralrarex.Common.Import.DataItem.Access.ReadWrite => DataItem.AccessRights.GetDescription(),
                Ralrarex.Common.Import.DataItem.Access.WriteCyclic => DataItem.AccessRights.GetDescription(),
                _ => "(Unknown)"
            };
        }
    }

    public string BitOffset => DataItem?.GetBitOffset().ToString() ?? string.Empty;

    /// <summary>
    /// With no item the interpolated length is empty, so the text is just " bit".
    /// </summary>
    public string Size => $"{DataItem?.BitLength} bit";

    /// <summary>
    /// Null when there is no item, which is distinct from false.
    /// </summary>
    public bool? ModifiesOtherVariables => DataItem?.GetModifiesOtherVariables();
}
