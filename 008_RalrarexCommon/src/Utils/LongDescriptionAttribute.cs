using System;

namespace Ralrarex.Common.Utils
{
    /// <summary>
    /// The expanded label of an enum member whose Description holds the short one.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class LongDescriptionAttribute : Attribute
    {
        public LongDescriptionAttribute(string longDescription)
        {
            LongDescription = longDescription;
        }

        public string LongDescription { get; }
    }
}
