using System;

namespace Ralrarex.Common.Utils
{
    /// <summary>
    /// A title for an enum member, read through <see cref="EnumUtils.GetTitle"/>.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class TitleAttribute : Attribute
    {
        public TitleAttribute(string title)
        {
            Title = title;
        }

        public string Title { get; }
    }
}
