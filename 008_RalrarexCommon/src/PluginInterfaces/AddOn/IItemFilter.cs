/*
 * Named filter over T that also says whether groupings are shown.
 */
namespace Ralrarex.Common.PluginInterfaces.AddOn
{
    public interface IItemFilter<T>
    {
        string Name { get; }
        string DisplayName { get; }

        bool ShowGroupings { get; }

        bool Filter(T item);
    }
}
