using System.Collections.Generic;
using System.Linq;
using Ralrarex.Common.Import.IoLink.DataItem;
using Ralrarex.Common.MetaData;

namespace Ralrarex.Common.Devices.DeviceMenu;

/// <summary>
/// Reads a menu item's metadata.
/// </summary>
public static class MenuItemEx
{
    /// <summary>
    /// The menu tree type of the item or, failing that, of the nearest parent that names one.
    /// </summary>
    public static MenuTreeType GetMenuTreeType(this IMenuItem menuItem)
    {
        for (var item = menuItem; item != null; item = item.Parent)
        {
            if (item.HasMetaData<MenuTreeTypeMetaData>())
            {
                return item.GetMetaDataValue<MenuTreeTypeMetaData, MenuTreeType>();
            }
        }

        return MenuTreeType.None;
    }

    public static ICondition GetCondition(this IMenuItem menuItem)
    {
        return menuItem.GetMetaDataValue<ConditionMetaData, ICondition>();
    }

    /// <summary>
    /// The item's own metadata value or, when it has none, the value its data item carries.
    /// </summary>
    public static TValue GetMetaDataValueDirectlyOrFromDataItem<TMetaData, TValue>(this IHaveMetaData menuItem)
        where TMetaData : IMetaData<TValue>
    {
        if (menuItem.HasMetaData<TMetaData>())
        {
            return menuItem.GetMetaDataValue<TMetaData, TValue>();
        }

        return menuItem.GetMetaDataValue<DataItemMetaData, IDataItem>() is DataItemBase dataItem
            ? dataItem.GetValue<TMetaData, TValue>()
            : default;
    }

    public static IDataItem GetDataItem(this IMenuItem menuItem)
    {
        return menuItem.GetMetaDataValue<DataItemMetaData, IDataItem>();
    }

    /// <summary>
    /// The ways the item's value can be shown, the first by default: the item's own formats or
    /// its data item's; none when neither names any.
    /// </summary>
    public static IEnumerable<DisplayFormat> GetDisplayFormats(this IHaveMetaData menuItem)
    {
        return menuItem.GetMetaDataValueDirectlyOrFromDataItem<DisplayFormatsMetaData, IEnumerable<DisplayFormat>>()
               ?? Enumerable.Empty<DisplayFormat>();
    }
}
