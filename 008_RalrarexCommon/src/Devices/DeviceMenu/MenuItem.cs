using System.Collections.Generic;
using Ralrarex.Common.MetaData;

namespace Ralrarex.Common.Devices.DeviceMenu;

/// <summary>
/// A node of a device's menu tree: a group, a value (parameter), a record or a button, with the
/// metadata the tables read from it (data item, access, unit, condition, ...).
/// </summary>
public class MenuItem : IMenuItem
{
    public MenuItem(string id, string name, MenuItemType type = MenuItemType.Group)
    {
        Id = id;
        Name = name;
        Type = type;
    }

    public string Id { get; }

    public string Name { get; }

    public string UniqueId => Id;

    public MenuItemType Type { get; }

    public SpecialBehavior SpecialBehavior { get; set; }

    public ICollection<IMetaData> MetaData { get; } = new List<IMetaData>();

    public IMenuItem Parent { get; set; }

    public ICollection<IMenuItem> Children { get; } = new List<IMenuItem>();

    public void AddChild(IMenuItem child)
    {
        child.Parent = this;
        Children.Add(child);
    }
}
