using System;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicator
{
    /// <summary>
    /// Names the indicator view model a view shows.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class IndicatorViewAttribute : Attribute
    {
        public IndicatorViewAttribute(Type viewModelType)
        {
            ViewModelType = viewModelType;
        }

        public Type ViewModelType { get; }
    }
}
