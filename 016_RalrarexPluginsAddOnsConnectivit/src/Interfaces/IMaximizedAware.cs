/*
 * Lets a view model be told, or report, whether it is maximized.
 */
namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Interfaces
{
    public interface IMaximizedAware
    {
        bool IsMaximized { get; set; }
    }
}
