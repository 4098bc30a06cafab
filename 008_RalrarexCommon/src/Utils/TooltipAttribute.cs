using System;

namespace Ralrarex.Common.Utils
{
    /// <summary>
    /// A tooltip text for an enum member, read through <see cref="EnumUtils.GetTooltip"/>.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip)
        {
            Tooltip = tooltip;
        }

        public string Tooltip { get; }
    }
}
