/*
 * Immutable description of one selectable device state: a numeric value, the enum flag it stands
 * for, a display title and colour, and an optional sorting index. A missing title falls back to
 * the flag's description from EnumUtils, and the colour defaults to transparent. SortingIndex is
 * set only by the third constructor, which always takes its title from the flag.
 */
using System;
using System.Windows.Media;
using Ralrarex.Common.Utils;
using Caliburn.Micro;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States
{
    public class DeviceState : PropertyChangedBase
    {
        public DeviceState(long value, Enum flag, string title = null)
        {
            Value = value;
            Flag = flag;
            Title = title ?? EnumUtils.GetDescription(Flag);
            Color = Colors.Transparent;
        }

        public DeviceState(long value, Enum flag, Color color, string title = null)
        {
            Value = value;
            Flag = flag;
            Title = title ?? EnumUtils.GetDescription(Flag);
            Color = color;
        }

        public DeviceState(long value, Enum flag, ushort sortingIndex)
        {
            Value = value;
            Flag = flag;
            SortingIndex = sortingIndex;
            Title = EnumUtils.GetDescription(Flag);
            Color = Colors.Transparent;
        }

        public long Value { get;  }

        public string Title { get; }

        public Color Color { get; }

        public ushort? SortingIndex { get; }

        public Enum Flag { get; }
    }
}
