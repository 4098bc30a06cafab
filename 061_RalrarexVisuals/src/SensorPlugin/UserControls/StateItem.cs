/*
 * A selectable state identified by an enum flag; without a title, the flag's description from
 * EnumUtils is used.
 */
using System;
using Ralrarex.Common.Utils;

namespace Ralrarex.Visuals.SensorPlugin.UserControls;

public class StateItem : IStateItem
{
    public StateItem(Enum flag, string title = null)
    {
        Flag = flag;
        Title = title ?? EnumUtils.GetDescription(Flag);
    }

    public string Title { get; }
    public Enum Flag { get; }
}
